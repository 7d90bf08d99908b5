/*
 * Fetches OAuth2 bearer tokens, either from a generic token endpoint or from a Google service
 * account, and caches the latest one in a single shared static field. Both methods build a cache
 * key and return the cached token with false when the key matches and it is more than ten seconds
 * from expiry. Otherwise they request a new token, store it and return it with true. Because both
 * paths share one cache slot, fetching a token for one server replaces the token held for any
 * other. Exceptions raised inside either method are logged and rethrown as FhirApiErrorException.
 */
using System.Text;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json;
using RestSharp;
using SolneNix.Common.Constants;
using SolneNix.Common.Exceptions;
using SolneNix.Common.Helpers;

namespace SolneNix.Fhir.Data.Access;

public static class AzureHelper
{
    /// <summary>
    /// Starts out null, so the first call of either method always fetches a token.
    /// </summary>
    public static CurrentToken CurrentToken = null!;

    public static async Task<(string, bool)> GetOauth2BearerToken(Oauth2Params details)
    {
        try
        {
            // The cache key is the endpoint, client id and every custom parameter key and value
            // concatenated in order, so changing any of them forces a new fetch. Secret, username
            // and password are not part of it.
            string uniqueValue = details.TokenEndpoint + details.ClientId;
            foreach (var item in details.CustomParams)
            {
                uniqueValue = uniqueValue + item.Key + item.Value;
            }
            // For example, a token expiring at 12:00:00 UTC is reused until 11:59:50, or
            // indefinitely if it was marked as never expiring.
            if (CurrentToken != null && CurrentToken.UniqueValue == uniqueValue &&
                (CurrentToken.NeverExpires || DateTime.UtcNow < CurrentToken.TokeExpiryTime.AddSeconds(-10)))
            {
                return (CurrentToken.Token, false);
            }
            RestClient client = new RestClient(details.TokenEndpoint);
            var request = new RestRequest(details.TokenEndpoint, Method.Get);
            request.AddHeader("content-type", "application/x-www-form-urlencoded");
            request.AddOrUpdateHeader("User-Agent", $"CyvotoClient/{AppConstants.Version}");
            request.AddParameter("grant_type", details.GrantType);
            if (!string.IsNullOrEmpty(details.ClientId))
            {
                request.AddParameter("client_id", details.ClientId);
            }
            if (!string.IsNullOrEmpty(details.ClientSecret))
            {
                request.AddParameter("client_secret", details.ClientSecret);
            }
            if (!string.IsNullOrEmpty(details.Username))
            {
                request.AddParameter("username", details.Username);
            }
            if (!string.IsNullOrEmpty(details.Password))
            {
                request.AddParameter("password", details.Password);
            }
            foreach (var item in details.CustomParams)
            {
                request.AddParameter(item.Key, item.Value);
            }
            Utilities.WriteToDebugLogFile("Getting new token");
            Utilities.WriteToDebugLogFile("Get token start: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            // ExecutePostAsync sends the request as a POST, so the added parameters go in the form
            // body.
            var result = await client.ExecutePostAsync(request);
            Utilities.WriteToDebugLogFile("Get token end: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            // A null or empty body skips the parsing below and ends in the empty-token return.
            string res = result?.Content;
            if (!String.IsNullOrEmpty(res))
            {
                dynamic? jsonDe = JsonConvert.DeserializeObject(res);
                if (jsonDe != null)
                {
                    if (jsonDe.access_token != null)
                    {
                        // A missing expires_in gives 60000 seconds and marks the token as never
                        // expiring, so the cache check then ignores the expiry time.
                        int expireSeconds = jsonDe.expires_in == null ? 60000 : (int)jsonDe.expires_in;
                        CurrentToken = new CurrentToken
                        {
                            UniqueValue = uniqueValue,
                            Token = jsonDe.access_token.ToString(),
                            TokeExpiryTime = DateTime.UtcNow.AddSeconds(expireSeconds),
                            NeverExpires = jsonDe.expires_in == null
                        };
                        //log expiration time
                        if (jsonDe.expires_in == null)
                        {
                            Utilities.WriteToDebugLogFile($"Token does not expire");
                        }
                        else
                        {
                            Utilities.WriteToDebugLogFile($"Expires in {expireSeconds}");
                        }

                        return (jsonDe.access_token.ToString(), true);
                    }
                    // Prefers the value of error_description, else error. A response with neither
                    // and no access_token gets the generic message. All of these are caught below
                    // and wrapped.
                    if (jsonDe.error != null || jsonDe.error_description != null)
                    {
                        throw new Exception(jsonDe.error_description?.Value != null ? jsonDe.error_description.Value : jsonDe.error.ToString());
                    }
                    throw new Exception("Unable to get token.");
                }
            }
        }
        catch (Exception ex)
        {
            Utilities.WriteToDebugLogFile(ex);
            throw new FhirApiErrorException(ex.Message, ex);
        }
        // Reached only when the body is empty or parses to null.
        return (string.Empty, false);
    }

    public static async Task<(string, bool)> GetGCPBearerTokenAsync(FhirServer server)
    {
        try
        {
            // This key is the server URL alone, and this cache check does not consult
            // NeverExpires.
            string uniqueValue = server.Url;
            if (CurrentToken != null && CurrentToken.UniqueValue == uniqueValue &&
                DateTime.UtcNow < CurrentToken.TokeExpiryTime.AddSeconds(-10))
                return (CurrentToken.Token, false);

            ServiceAccountCredential credential;
            // GCPParams.File holds the service account JSON text itself, turned into a UTF-8
            // stream for the credential loader.
            using (var stream = new MemoryStream(new UTF8Encoding().GetBytes(server.GCPParams.File)))
            {
                credential = ServiceAccountCredential.FromServiceAccountData(stream);
            }
            credential.Scopes = new[] { "https://www.googleapis.com/auth/cloud-platform" };
            Utilities.WriteToDebugLogFile("Getting new token");
            Utilities.WriteToDebugLogFile("Get token start: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            var token = await credential.GetAccessTokenForRequestAsync();
            Utilities.WriteToDebugLogFile("Get token end: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            if (!string.IsNullOrEmpty(token))
            {
                // Assumes a one-hour lifetime less a minute, 3540 seconds. With the ten-second
                // margin, the token is reused for up to 3530 seconds after it is fetched.
                int expireSeconds = 3600 - 60;
                CurrentToken = new CurrentToken
                {
                    UniqueValue = uniqueValue,
                    Token = token,
                    TokeExpiryTime = DateTime.UtcNow.AddSeconds(expireSeconds),
                    NeverExpires = false
                };
                return (token, true);
            }
        }
        catch (Exception ex)
        {
            Utilities.WriteToDebugLogFile(ex);
            throw new FhirApiErrorException(ex.Message, ex);
        }
        // Reached when the credential returns a null or empty token.
        return (string.Empty, false);
    }
}
