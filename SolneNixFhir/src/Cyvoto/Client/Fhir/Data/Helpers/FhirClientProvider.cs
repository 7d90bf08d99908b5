/*
 * Builds and caches one FhirClient for whichever server ServerProvider reports as active. Each
 * call to GetActiveServerFhirClient first picks an HTTP handler from the server's authentication
 * type, fetching OAuth2 or GCP bearer tokens on the way. It then keeps the cached client unless
 * none exists, the active URL differs from the client's endpoint, or the token helper reports a
 * new token. Parse errors gathered by the serializer can be read back afterwards, and
 * DiscardCurrentClient makes the next call rebuild the client.
 */
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using System.Net.Http;
using System.Net.Http.Headers;
using SolneNix.Common.Exceptions;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Serializers;

namespace Cyvoto.Client.Fhir.Data.Helpers;

public class FhirClientProvider : IFhirClientProvider
{
    /// <summary>
    /// Cached client, disposed by this class before it is replaced or when it is discarded.
    /// </summary>
    private FhirClient _fhirClient;
    /// <summary>
    /// One settings object used for every client built here: JSON is requested, and unknown enum
    /// values and members are tolerated instead of failing the parse.
    /// </summary>
    private FhirClientSettings _defaultClientSettings = new FhirClientSettings
    {
        PreferredFormat = ResourceFormat.Json,
        ParserSettings = new ParserSettings
        {
            AllowUnrecognizedEnums = true,
            AcceptUnknownMembers = true
        }
    };

    /// <summary>
    /// Created once and assigned to the settings on every rebuild.
    /// </summary>
    private readonly IFhirSerializationEngine _serializationEngine;

    public FhirClientProvider()
    {
        _serializationEngine = new FhirSerializer();
    }

    /// <summary>
    /// Disposes the client and drops it, so the next call builds a new one.
    /// </summary>
    public void DiscardCurrentClient()
    {
       _fhirClient?.Dispose();
       _fhirClient = null;
    }

    /// <summary>
    /// Gives the same result as GetActiveServerFhirClient.
    /// </summary>
    public FhirClient GetFhirClient(string url = null)
    {
        return GetActiveServerFhirClient();
    }

    public FhirClient GetActiveServerFhirClient()
    {
        // No server is connected when none has been set and no saved server is flagged as
        // currently active.
        if (ServerProvider.ActiveServer == null)
        {
            throw new FhirApiErrorException("There is no active server. You need to connect to a server.");
        }

        try
        {
            // The handler is built and any token requested on every call, even when the cached
            // client is kept and this handler goes unused.
            TryGetHandler(ServerProvider.ActiveServer, out var handler, out var tokenIsNew);

            // The client's endpoint always ends with a slash, so a configured URL is compared without it.
            if (_fhirClient == null || _fhirClient.Endpoint.AbsoluteUri.TrimEnd('/') != ServerProvider.ActiveServer.Url.TrimEnd('/') || tokenIsNew)
            {
                // The old client is disposed before the settings receive the engine and a new
                // client is built around the fresh handler.
                _fhirClient?.Dispose();
                _defaultClientSettings.SerializationEngine = _serializationEngine;
                _fhirClient =
                    new FhirClient(ServerProvider.ActiveServer.Url, _defaultClientSettings, handler);

                //Add default headers
                foreach (var header in ServerProvider.ActiveServer.Headers)
                {
                    // Headers are copied only when a client is built, so edited server headers
                    // reach the cached client only after a rebuild or DiscardCurrentClient.
                    _fhirClient.RequestHeaders.Add(header.Key, header.Value);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, token retrieval included, surfaces as FhirApiErrorException with the
            // original as its inner exception.
            throw new FhirApiErrorException(ex.Message, ex);
        }

        return _fhirClient;
    }

    public List<ParseDataError> GetCurrentClientErrors()
    {
        // Before any client exists, an empty list is returned.
        return _fhirClient != null ? (_fhirClient.Settings.SerializationEngine as FhirSerializer).Errors : new List<ParseDataError>();
    }

    public List<ParseDataError> GetClientErrors(FhirClient client)
    {
        // Every client built here has a FhirSerializer as its engine, and that engine's Errors
        // list is returned.
        return (client.Settings.SerializationEngine as FhirSerializer).Errors;
    }

    /// <summary>
    /// Chooses a handler by authentication type; a type whose parameter object is missing falls
    /// through to DefaultMessagehandler. It returns false only when neither the given server nor
    /// the active server exists, and in that case hands back a plain HttpClientHandler.
    /// </summary>
    private bool TryGetHandler(FhirServer server, out HttpClientHandler handler, out bool tokenIsNew)
    {
        if (server == null)
        {
            server = ServerProvider.ActiveServer;
        }

        if (server != null)
        {
            if (server.AuthenticationType == AuthenticationType.Oauth2BearerToken && server.Oauth2Params != null)
            {
                TryGetOauthHandler(server, out handler, out tokenIsNew);
                return true;
            }

            if (server.AuthenticationType == AuthenticationType.AwsSignature && server.AWSParams != null)
            {
                TryGetAWSHandler(server, out handler, out tokenIsNew);
                return true;
            }

            if (server.AuthenticationType == AuthenticationType.GcpFhirStore && server.GCPParams != null)
            {
                TryGetGPCHandler(server, out handler, out tokenIsNew);
                return true;
            }

            // default to just making a call to server.
            handler = new DefaultMessagehandler();
            tokenIsNew = false;
            return true;
        }

        handler = new HttpClientHandler();
        tokenIsNew = false;
        return false;
    }

    /// <summary>
    /// Waits synchronously on the token helper, whose tuple holds the token and whether it was
    /// newly obtained; an empty token gives a null handler.
    /// </summary>
    private bool TryGetOauthHandler(FhirServer server, out HttpClientHandler handler, out bool tokenIsNew)
    {
        var res = AzureHelper.GetOauth2BearerToken(server.Oauth2Params).Result;
        var token = res.Item1;
        tokenIsNew = res.Item2;

        if (!string.IsNullOrEmpty(token))
        {
            handler = new FhirAuthorizationMessagehandler { Authorization = new AuthenticationHeaderValue("Bearer", token) };
            return true;
        }

        handler = null;
        return false;
    }

    /// <summary>
    /// Signing needs no token, so a new token is never reported and the client is rebuilt only when
    /// the URL changes.
    /// </summary>
    private bool TryGetAWSHandler(FhirServer server, out HttpClientHandler handler, out bool tokenIsNew)
    {
        handler = new AWSRequestSignerMessagehandler { AWSParams = server.AWSParams };

        tokenIsNew = false;
        return true;
    }

    /// <summary>
    /// Follows the same token flow as OAuth2 but uses the GCP helper; an empty token leaves the
    /// handler null.
    /// </summary>
    private void TryGetGPCHandler(FhirServer server, out HttpClientHandler handler, out bool tokenIsNew)
    {
        var res = AzureHelper.GetGCPBearerTokenAsync(server).Result;
        var token = res.Item1;
        tokenIsNew = res.Item2;

        handler = null;

        if (!string.IsNullOrEmpty(token))
        {
            handler = new FhirAuthorizationMessagehandler { Authorization = new AuthenticationHeaderValue("Bearer", token) };
        }
    }
}
