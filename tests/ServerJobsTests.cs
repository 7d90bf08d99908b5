/*
 * Drives server management through the app's HTTP endpoints, using a live FHIR server from the
 * class fixture. It checks what ServerHelper and SettingsHelper then load and what the pages
 * render. The tests cover adding, editing, detailing and deleting servers; refusing incomplete
 * forms; switching the active server only after a reachable server answers; remembered settings;
 * the expired-version redirect; and the user-agent gate with the error page. Each test creates its
 * own CyvotoApp, which points the app at a new empty data folder, so servers and settings start
 * empty.
 */
using System.Net;
using System.Net.Http;
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Helpers;
using Xunit;

namespace Cyvoto.Tests;

public class ServerJobsTests : IClassFixture<FhirServerFixture>
{
    private readonly FhirServerFixture _fhir;

    public ServerJobsTests(FhirServerFixture fhir) => _fhir = fhir;

    [Fact]
    public void ServersAreAddedEditedDetailedAndDeleted()
    {
        using var app = new CyvotoApp();
        CyvotoApp.SaveCategories("Labs");
        var labs = ServerHelper.LoadFhirServerCategories().Single().Id.ToString();

        // The first save posts one custom header pair. The edit below reuses the returned id, so
        // it updates that record instead of adding a new one.
        var id = app.AddServer("First name", "http://127.0.0.1:1/fhir", ("HeaderKey1", "X-Api"), ("HeaderValue1", "k1"));
        // With a token endpoint and a grant type posted, the stored authentication type is
        // expected to become OAuth2 bearer token.
        app.Post("/Home/UpdateServer", ("ID", id), ("Name", "Renamed"), ("Url", "http://127.0.0.1:2/fhir"),
            ("ServerCategoriesIds", labs), ("TokenEndpoint", "http://127.0.0.1:2/token"), ("GrantType", "client_credentials")).EnsureSuccessStatusCode();

        // Exactly one server remains, showing that the edit did not create a second entry.
        var server = Assert.Single(ServerHelper.LoadFhirServers());
        Assert.Equal((id, "Renamed", "http://127.0.0.1:2/fhir"), (server.ID, server.Name, server.Url));
        Assert.Equal(AuthenticationType.Oauth2BearerToken, server.AuthenticationType);
        var page = app.Get("/Home/Index");
        // Here the category id is passed as a string; CategoryTab inserts it as text, so a Guid
        // and its string form match the same tab.
        Assert.Contains("Renamed", CyvotoApp.CategoryTab(page, labs));

        // Server details come back as JSON carrying the token endpoint as a value.
        var details = app.Post("/Home/ServerDetails", ("id", id));
        Assert.Equal(HttpStatusCode.OK, details.StatusCode);
        Assert.Contains("\"value\":\"http://127.0.0.1:2/token\"", details.Content.ReadAsStringAsync().Result);

        // Deletion uses an HTTP DELETE with the id in the query string.
        Assert.Equal(HttpStatusCode.OK, app.Client.DeleteAsync($"/Home/DeleteServer?id={id}").Result.StatusCode);
        Assert.Empty(ServerHelper.LoadFhirServers());
    }

    /// <summary>
    /// Each case breaks one part of an otherwise valid new server: an empty URL, a client id
    /// without the other OAuth fields, or an access key without the rest of its credentials. The
    /// body is the message serialized as a JSON string, hence the surrounding quotes.
    /// </summary>
    [Theory]
    [InlineData("Server URL is missing.", "Url", "")]
    [InlineData("Oauth authentication data is incomplete.", "ClientId", "cid")]
    [InlineData("AWS authentication data is incomplete.", "AWSAccessKey", "AKID")]
    public void IncompleteServersAreRefused(string message, string field, string value)
    {
        using var app = new CyvotoApp();
        var fields = new List<(string, string)> { ("ID", "new"), ("Name", "x"), ("Url", "http://127.0.0.1:1/fhir") };
        // Removing the field first and then adding it replaces Url when Url is the field under
        // test; for the other cases it simply adds the field.
        fields.RemoveAll(f => f.Item1 == field);
        fields.Add((field, value));

        var response = app.Post("/Home/UpdateServer", fields.ToArray());

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal($"\"{message}\"", response.Content.ReadAsStringAsync().Result);
        // A refused form stores nothing.
        Assert.Empty(ServerHelper.LoadFhirServers());
    }

    [Fact]
    public void ConnectingSwitchesTheActiveServerOnlyWhenTheServerAnswers()
    {
        using var app = new CyvotoApp();
        var good = app.Connect("Stand-in", _fhir.Url);
        Assert.Equal("Stand-in", app.Post("/Home/GetActiveServerName").Content.ReadAsStringAsync().Result);

        // The address uses a fresh free port with nothing listening, so connecting fails with
        // connection refused.
        var closed = app.AddServer("Closed", $"http://127.0.0.1:{FhirServerFixture.FreePort()}");
        var response = app.Post("/Home/ConnectToServer", ("id", closed));

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("Connection refused", response.Content.ReadAsStringAsync().Result);
        // After the failed attempt, the earlier server is still active, both in memory and in the
        // stored list, where it is the only server flagged active.
        Assert.Equal(good, ServerProvider.ActiveServer.ID);
        Assert.Equal(new[] { good }, ServerHelper.LoadFhirServers().Where(s => s.CurrentlyActive).Select(s => s.ID));
    }

    [Fact]
    public void SettingsAndTabAreRemembered()
    {
        using var app = new CyvotoApp();
        CyvotoApp.SaveCategories("Labs");
        var labs = ServerHelper.LoadFhirServerCategories().Single().Id;

        // The three posts store the active tab, the validation flag and the left-panel index. The
        // page must then write them back into its script and widget options.
        app.Post("/Home/SetActiveTab", ("activeTabId", labs.ToString())).EnsureSuccessStatusCode();
        app.Post("/Home/SetValidationFlag", ("validate", "true")).EnsureSuccessStatusCode();
        app.Post("/Home/SetLeftPanelTabIndex", ("index", "2")).EnsureSuccessStatusCode();

        var settings = SettingsHelper.GetSettings();
        Assert.Equal(labs, settings.ActiveTab);
        Assert.True(settings.ValidateResources);
        Assert.Equal(2, settings.LeftPanelActiveTabIndex);
        var page = app.Get("/Home/Index");
        Assert.Contains($"let activeTab = \"{labs}\"", page);
        Assert.Contains(".dxSwitch({\"value\":true", page);
        Assert.Contains("\"selectedIndex\":2,\"onTitleClick\":leftPanelTab_click", page);
    }

    /// <summary>
    /// Expects this build to count as expired: the check returns "true", the info popup mentions
    /// expiry, and the query page redirects home with a flag that the home page's script reads.
    /// </summary>
    [Fact]
    public void TheExpiredBetaClosesTheQueryPage()
    {
        using var app = new CyvotoApp();

        Assert.Equal("true", app.Get("/Home/CheckIsVersionExpired"));
        Assert.Contains("expired", app.Post("/Home/InfoPopup").Content.ReadAsStringAsync().Result);

        var redirect = app.Client.GetAsync("/QueryResource/Index").Result;
        Assert.Equal(HttpStatusCode.Redirect, redirect.StatusCode);
        Assert.Equal("/?isVersionExpiredRedirect=True", redirect.Headers.Location.OriginalString);
        Assert.Contains("const isVersionExpiredRedirect = true;", app.Get(redirect.Headers.Location.OriginalString));
    }

    [Fact]
    public void OtherUserAgentsAreSentAwayAndErrorsRenderTheErrorPage()
    {
        using var app = new CyvotoApp();
        var request = new HttpRequestMessage(HttpMethod.Get, "/Home/Index");
        // Both the request's user agent and the client's default user agent are cleared, so only
        // the browser-style value is sent.
        request.Headers.UserAgent.Clear();
        request.Headers.TryAddWithoutValidation("User-Agent", "Mozilla/5.0 Chrome/120");
        app.Client.DefaultRequestHeaders.UserAgent.Clear();

        var response = app.Client.SendAsync(request).Result;

        // A user agent without the app's token is redirected to the website home.
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal(AppConstants.WebsiteHome, response.Headers.Location.OriginalString);

        // Restoring just that token is enough to pass the check again.
        app.Client.DefaultRequestHeaders.UserAgent.ParseAdd("Electron/13.6.9");
        // Invalid base64 makes the download action fail, and the response must be the rendered
        // error page.
        var error = app.Get("/Home/FileDownloadPdf?base64EncodedData=not-base64!");
        Assert.Contains("<h3>Error</h3>", error);
        Assert.Contains("Sorry, something went wrong.", error);
    }
}
