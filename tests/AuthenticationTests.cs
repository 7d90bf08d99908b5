using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using SolneNix.Fhir.Data.Access;
using Xunit;

namespace Cyvoto.Tests;

public class OAuth2FhirServer : FhirServerFixture
{
    public OAuth2FhirServer() : base("--auth", "oauth2", "--client-id", "cyvoto", "--client-secret", "s3cret")
    {
    }
}

public class GoogleFhirServer : FhirServerFixture
{
    /// <summary>
    /// One 2048-bit key serves both sides: its public half is passed to the server as PEM and its
    /// private half signs the service-account token request in GoogleServiceAccount, so the server
    /// can check what the test signs.
    /// </summary>
    public static readonly RSA Key = RSA.Create(2048);

    public GoogleFhirServer() : base("--auth", "google", "--google-public-key", Key.ExportSubjectPublicKeyInfoPem())
    {
    }
}

public class AwsFhirServer : FhirServerFixture
{
    public AwsFhirServer() : base("--auth", "aws", "--aws-access-key", "AKIDCYVOTO", "--aws-secret-key", "aws-s3cret",
        "--aws-region", "eu-west-1", "--aws-service", "healthlake")
    {
    }
}

public class HeaderFhirServer : FhirServerFixture
{
    public HeaderFhirServer() : base("--auth", "header", "--header-name", "X-Api-Key", "--header-value", "k-123")
    {
    }
}

/// <summary>
/// Connecting to servers that require authentication, each saved through the server form.
/// </summary>
public class AuthenticationTests : IClassFixture<OAuth2FhirServer>, IClassFixture<GoogleFhirServer>, IClassFixture<AwsFhirServer>, IClassFixture<HeaderFhirServer>
{
    /// <summary>
    /// Every secured server gets this patient seeded; finding its family name in the grid shows
    /// that the app's authenticated request got through.
    /// </summary>
    private const string PatientJson = "{\"resourceType\":\"Patient\",\"id\":\"auth-1\",\"name\":[{\"family\":\"Hodgkin\"}]}";
    private readonly OAuth2FhirServer _oauth2;
    private readonly GoogleFhirServer _google;
    private readonly AwsFhirServer _aws;
    private readonly HeaderFhirServer _header;

    public AuthenticationTests(OAuth2FhirServer oauth2, GoogleFhirServer google, AwsFhirServer aws, HeaderFhirServer header)
    {
        (_oauth2, _google, _aws, _header) = (oauth2, google, aws, header);
        // xUnit builds a new instance for each test, so the static Azure token is cleared before
        // every test.
        AzureHelper.CurrentToken = null;
    }

    /// <summary>
    /// Posts the form-encoded body to the server's token endpoint and returns "Bearer " plus
    /// access_token from the JSON answer, ready to use as an Authorization value; it blocks on
    /// Result and throws if the answer has no access_token.
    /// </summary>
    private static string Token(FhirServerFixture server, string form)
    {
        using var http = new HttpClient();
        var answer = http.PostAsync($"{server.Url}/token", new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        return "Bearer " + JsonDocument.Parse(answer.Content.ReadAsStringAsync().Result).RootElement.GetProperty("access_token").GetString();
    }

    /// <summary>
    /// The shared success path: saves a server with the given form fields, connects by the returned
    /// id, and expects a 200 and the patient in the grid.
    /// </summary>
    private static void ShowsThePatient(CyvotoApp app, string url, params (string, string)[] fields)
    {
        var id = app.AddServer("Secured", url, fields);
        var connected = app.Post("/Home/ConnectToServer", ("id", id));
        Assert.Equal(HttpStatusCode.OK, connected.StatusCode);
        Assert.Contains("Hodgkin", app.Get("/Home/LoadInitialResource/Patient"));
    }

    [Fact]
    public void OAuth2ClientCredentialsReusingTheToken()
    {
        // The seed itself must be authorized, so the test takes a token directly and sends it with
        // the PUT.
        _oauth2.Put("Patient", "auth-1", PatientJson, ("Authorization", Token(_oauth2, "grant_type=client_credentials&client_id=cyvoto&client_secret=s3cret")));
        using var app = new CyvotoApp();
        // The counter is read after seeding, so the token fetched for the seed is not part of the
        // comparison below.
        var calls = int.Parse(_oauth2.Get("token/count"));

        ShowsThePatient(app, _oauth2.Url, ("TokenEndpoint", $"{_oauth2.Url}/token"), ("GrantType", "client_credentials"),
            ("ClientId", "cyvoto"), ("ClientSecret", "s3cret"));
        // A second grid load after connecting; with the next assertion, the counter must rise by
        // exactly one across the connect and both loads, so the app fetched one token and reused
        // it.
        Assert.Contains("Hodgkin", app.Get("/Home/LoadInitialResource/Patient"));

        Assert.Equal(calls + 1, int.Parse(_oauth2.Get("token/count")));
    }

    [Fact]
    public void OAuth2WrongSecretShowsTheTokenEndpointsError()
    {
        using var app = new CyvotoApp();
        var id = app.AddServer("Wrong secret", _oauth2.Url, ("TokenEndpoint", $"{_oauth2.Url}/token"), ("GrantType", "client_credentials"),
            ("ClientId", "cyvoto"), ("ClientSecret", "wrong"));

        var response = app.Post("/Home/ConnectToServer", ("id", id));

        // A wrong client secret makes the connect itself fail with 400, and the body carries the
        // token endpoint's error, which only has to mention "client" in any case.
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("client", response.Content.ReadAsStringAsync().Result, StringComparison.OrdinalIgnoreCase);
    }

    [Fact]
    public void GoogleServiceAccount()
    {
        var account = JsonSerializer.Serialize(new Dictionary<string, string>
        {
            ["type"] = "service_account", ["project_id"] = "cyvoto-tests", ["private_key_id"] = "k1",
            ["private_key"] = GoogleFhirServer.Key.ExportPkcs8PrivateKeyPem(), ["client_email"] = "tests@cyvoto-tests.iam.gserviceaccount.com",
            ["client_id"] = "1", ["token_uri"] = $"{_google.Url}/token"
        });
        // The Google auth library signs a token request with the same key and token URI; the token
        // it gets back authorizes the seeding PUT.
        var signed = new Google.Apis.Auth.OAuth2.ServiceAccountCredential(new Google.Apis.Auth.OAuth2.ServiceAccountCredential.Initializer("tests@cyvoto-tests.iam.gserviceaccount.com", $"{_google.Url}/token")
            { Scopes = new[] { "https://www.googleapis.com/auth/cloud-platform" } }.FromPrivateKey(GoogleFhirServer.Key.ExportPkcs8PrivateKeyPem()));
        _google.Put("Patient", "auth-1", PatientJson, ("Authorization", "Bearer " + signed.GetAccessTokenForRequestAsync().Result));
        using var app = new CyvotoApp();

        ShowsThePatient(app, _google.Url, ("GCPFile", account));
    }

    [Fact]
    public void AwsSignatureAndAWrongSecret()
    {
        var fields = new[] { ("AWSAccessKey", "AKIDCYVOTO"), ("AWSSecretKey", "aws-s3cret"), ("AWSRegion", "eu-west-1"), ("AWSServiceName", "healthlake") };
        // The signing handler signs the seeding PUT with the same keys the app gets;
        // EnsureSuccessStatusCode throws if the server refuses the signature.
        using (var seed = new HttpClient(new AWSRequestSignerMessagehandler { AWSParams = new AWSParams { AccessKey = "AKIDCYVOTO", SecretKey = "aws-s3cret", Region = "eu-west-1", ServiceName = "healthlake" } }))
        {
            seed.PutAsync($"{_aws.Url}/Patient/auth-1", new StringContent(PatientJson, System.Text.Encoding.UTF8, "application/fhir+json")).Result.EnsureSuccessStatusCode();
        }
        using var app = new CyvotoApp();

        ShowsThePatient(app, _aws.Url, fields);

        var wrong = app.AddServer("Wrong AWS", _aws.Url, ("AWSAccessKey", "AKIDCYVOTO"), ("AWSSecretKey", "nope"), ("AWSRegion", "eu-west-1"), ("AWSServiceName", "healthlake"));
        // The connect answer is not checked here: with a wrong AWS secret, the failure only shows
        // on the next grid load, as "No resources found" instead of the patient.
        app.Post("/Home/ConnectToServer", ("id", wrong));
        var refused = app.Get("/Home/LoadInitialResource/Patient");
        Assert.DoesNotContain("Hodgkin", refused);
        Assert.Contains("No resources found", refused);
    }

    [Fact]
    public void ExtraHeadersAreSent()
    {
        _header.Put("Patient", "auth-1", PatientJson, ("X-Api-Key", "k-123"));
        using var app = new CyvotoApp();

        // HeaderKey1/HeaderValue1 are the first extra-header pair of the server form; the app must
        // send it on its requests for the patient to appear.
        ShowsThePatient(app, _header.Url, ("HeaderKey1", "X-Api-Key"), ("HeaderValue1", "k-123"));
    }
}
