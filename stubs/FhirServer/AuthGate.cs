// Part of the stand-in FHIR R4 server written for this project's tests and tries (see Program.cs);
// not a real FHIR server. The authentication it can require, off unless --auth is given.

using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;

namespace FhirServer;

/// <summary>
/// --auth oauth2: POST /token issues bearer tokens for client_credentials (--client-id,
/// --client-secret, sent in the form or as Basic auth) and password grants (--username, --password,
/// plus the client). --auth google: POST /token issues bearer tokens for a service account's RS256
/// JWT assertion checked against --google-public-key-file (or --google-public-key, PEM text).
/// --auth aws: every request must carry an AWS Signature V4 made with --aws-access-key,
/// --aws-secret-key, --aws-region, --aws-service. --auth header: every request must carry
/// --header-name with --header-value.
/// </summary>
public class AuthGate
{
    private const string JwtBearerGrant = "urn:ietf:params:oauth:grant-type:jwt-bearer";
    private const int TokenLifetimeSeconds = 3600;

    private readonly IConfiguration _settings;
    private readonly string? _mode;
    private readonly RSA? _googleKey;
    private readonly ConcurrentDictionary<string, DateTimeOffset> _tokens = new();
    private int _tokenCalls;

    public AuthGate(IConfiguration settings)
    {
        _settings = settings;
        _mode = settings["auth"];
        if (_mode is not (null or "oauth2" or "google" or "aws" or "header"))
        {
            throw new ArgumentException($"Unknown --auth {_mode}: use oauth2, google, aws or header.");
        }

        if (_mode == "google")
        {
            var pem = settings["google-public-key"] ?? File.ReadAllText(settings["google-public-key-file"]
                ?? throw new ArgumentException("--auth google needs --google-public-key-file or --google-public-key."));
            if (pem.Contains("CERTIFICATE"))
            {
                _googleKey = X509Certificate2.CreateFromPem(pem).GetRSAPublicKey();
            }
            else
            {
                _googleKey = RSA.Create();
                _googleKey.ImportFromPem(pem);
            }
        }
    }

    /// <summary>How many times POST /token was called.</summary>
    public int TokenCalls => _tokenCalls;

    /// <summary>
    /// POST /token: answers {access_token, token_type, expires_in}, or an OAuth2 error
    /// {error, error_description} with 400 or 401.
    /// </summary>
    public async Task<IResult> IssueToken(HttpRequest request)
    {
        Interlocked.Increment(ref _tokenCalls);
        if (!request.HasFormContentType)
        {
            return TokenError(400, "invalid_request", "Send the token request form-encoded.");
        }

        var form = await request.ReadFormAsync();
        string? grantType = form["grant_type"];
        if (_mode == "oauth2" && grantType is "client_credentials" or "password")
        {
            if (!ClientMatches(request, form))
            {
                return TokenError(401, "invalid_client", "The client id or client secret is wrong.");
            }

            if (grantType == "password" && (form["username"] != _settings["username"] || form["password"] != _settings["password"]))
            {
                return TokenError(400, "invalid_grant", "The user name or password is wrong.");
            }
        }
        else if (_mode == "google" && grantType == JwtBearerGrant)
        {
            var problem = CheckAssertion(form["assertion"].ToString());
            if (problem != null)
            {
                return TokenError(400, "invalid_grant", problem);
            }
        }
        else
        {
            return TokenError(400, "unsupported_grant_type", $"The grant type '{grantType}' is not accepted here.");
        }

        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
        _tokens[token] = DateTimeOffset.UtcNow.AddSeconds(TokenLifetimeSeconds);
        return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = TokenLifetimeSeconds });
    }

    /// <summary>
    /// Checks one FHIR request against the configured authentication. Returns null when it may pass,
    /// else the status (401 or 403) and the reason.
    /// </summary>
    public async Task<(int Status, string Reason)?> Check(HttpRequest request)
    {
        switch (_mode)
        {
            case "oauth2" or "google":
                string? authorization = request.Headers.Authorization;
                if (authorization == null || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                {
                    return (401, "A bearer token from this server's /token endpoint is required.");
                }

                return _tokens.TryGetValue(authorization[7..].Trim(), out var expires) && expires > DateTimeOffset.UtcNow
                    ? null
                    : (401, "The bearer token is unknown or expired.");
            case "header":
                return request.Headers[_settings["header-name"]!] == _settings["header-value"]
                    ? null
                    : (401, $"The header {_settings["header-name"]} is missing or wrong.");
            case "aws":
                var problem = await CheckAwsSignature(request);
                return problem == null ? null : (403, problem);
            default:
                return null;
        }
    }

    private bool ClientMatches(HttpRequest request, IFormCollection form)
    {
        string? clientId = form["client_id"], clientSecret = form["client_secret"];
        string? authorization = request.Headers.Authorization;
        if (authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization[6..].Trim())).Split(':', 2);
            clientId = Uri.UnescapeDataString(pair[0]);
            clientSecret = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : null;
        }

        return clientId == _settings["client-id"] && clientSecret == _settings["client-secret"];
    }

    /// <summary>
    /// A service account's assertion: an RS256 JWT signed with the key whose public half is
    /// configured, not expired. Its audience is not checked: Google.Apis.Auth always names Google's
    /// own token URL there, whatever the service account's token_uri says.
    /// </summary>
    private string? CheckAssertion(string assertion)
    {
        var parts = assertion.Split('.');
        if (parts.Length != 3)
        {
            return "The assertion is not a JWT.";
        }

        try
        {
            var header = JsonNode.Parse(Base64Url.DecodeFromChars(parts[0]));
            if ((string?)header?["alg"] != "RS256")
            {
                return "The assertion must be signed with RS256.";
            }

            if (!_googleKey!.VerifyData(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]), Base64Url.DecodeFromChars(parts[2]),
                    HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            {
                return "The assertion's signature does not match the configured key.";
            }

            var claims = JsonNode.Parse(Base64Url.DecodeFromChars(parts[1]));
            if (DateTimeOffset.FromUnixTimeSeconds((long?)claims?["exp"] ?? 0) < DateTimeOffset.UtcNow)
            {
                return "The assertion has expired.";
            }
        }
        catch (Exception ex) when (ex is FormatException or System.Text.Json.JsonException or InvalidOperationException)
        {
            return "The assertion could not be read: " + ex.Message;
        }

        return null;
    }

    /// <summary>
    /// Recomputes the AWS Signature V4 of the request (canonical request over the signed headers,
    /// string to sign, HMAC-SHA256 key chain) and compares it with the one sent.
    /// </summary>
    private async Task<string?> CheckAwsSignature(HttpRequest request)
    {
        string? authorization = request.Headers.Authorization;
        const string algorithm = "AWS4-HMAC-SHA256";
        if (authorization == null || !authorization.StartsWith(algorithm + " "))
        {
            return "An AWS Signature V4 Authorization header is required.";
        }

        var fields = authorization[algorithm.Length..].Split(',')
            .Select(f => f.Trim().Split('=', 2)).Where(f => f.Length == 2).ToDictionary(f => f[0], f => f[1]);
        var credential = fields.GetValueOrDefault("Credential")?.Split('/');
        var signedHeaders = fields.GetValueOrDefault("SignedHeaders");
        string? amzDate = request.Headers["x-amz-date"];
        var region = _settings["aws-region"];
        var service = _settings["aws-service"];
        if (credential is not { Length: 5 } || signedHeaders == null || !fields.ContainsKey("Signature") || amzDate == null)
        {
            return "The AWS Authorization header or the x-amz-date header is malformed.";
        }

        if (credential[0] != _settings["aws-access-key"] || credential[2] != region || credential[3] != service
            || credential[4] != "aws4_request" || !amzDate.StartsWith(credential[1]))
        {
            return "The AWS credential scope does not match this server's access key, region or service.";
        }

        request.EnableBuffering();
        using var body = new MemoryStream();
        await request.Body.CopyToAsync(body);
        request.Body.Position = 0;

        // Path segments are encoded twice for every service but S3.
        var path = string.Join("/", (request.PathBase + request.Path).Value!.Split('/')
            .Select(s => service == "s3" ? Encode(s) : Encode(Encode(s))));
        var query = string.Join("&", (request.QueryString.Value ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2))
            .Select(p => (Key: Encode(Uri.UnescapeDataString(p[0])), Value: Encode(Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""))))
            .OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
            .Select(p => p.Key + "=" + p.Value));
        var headers = string.Concat(signedHeaders.Split(';').Select(h =>
            h + ":" + string.Join(",", request.Headers[h].Select(v => string.Join(" ", v!.Split(' ', StringSplitOptions.RemoveEmptyEntries)))) + "\n"));
        var canonicalRequest = string.Join("\n", request.Method, path == "" ? "/" : path, query, headers, signedHeaders,
            Hex(SHA256.HashData(body.ToArray())));

        var scope = string.Join("/", credential[1..]);
        var stringToSign = string.Join("\n", algorithm, amzDate, scope, Hex(SHA256.HashData(Encoding.UTF8.GetBytes(canonicalRequest))));
        var key = Encoding.UTF8.GetBytes("AWS4" + _settings["aws-secret-key"]);
        foreach (var part in new[] { credential[1], region!, service!, "aws4_request" })
        {
            key = HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(part));
        }

        var signature = Hex(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(stringToSign)));
        return signature == fields["Signature"] ? null : "The AWS signature does not match.";
    }

    private static string Encode(string value) => Uri.EscapeDataString(value);

    private static string Hex(byte[] bytes) => Convert.ToHexString(bytes).ToLowerInvariant();

    private static IResult TokenError(int status, string error, string description) =>
        Results.Json(new { error, error_description = description }, statusCode: status);
}
