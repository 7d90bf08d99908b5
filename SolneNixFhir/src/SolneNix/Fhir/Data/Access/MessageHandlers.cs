/*
 * Three HTTP handlers for FHIR requests. The first sends requests as they are. The second puts its
 * Authorization value on each request. The third signs each request with the AWS keys, region and
 * service it holds. Set the properties before the first request is sent.
 */
using System.Net.Http;
using System.Threading;
using System.Net.Http.Headers;
using Amazon.Runtime;

namespace SolneNix.Fhir.Data.Access;

/// <summary>
/// Sends requests as they are.
/// </summary>
public class DefaultMessagehandler : HttpClientHandler
{
}

/// <summary>
/// Sets the Authorization header on every request.
/// </summary>
public class FhirAuthorizationMessagehandler : HttpClientHandler
{
    public AuthenticationHeaderValue Authorization { get; set; }

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // This is read on every send, so a new Authorization value applies to later requests on
        // the same handler.
        request.Headers.Authorization = Authorization;
        return base.SendAsync(request, cancellationToken);
    }
}

/// <summary>
/// Signs every request with AWS Signature Version 4.
/// </summary>
public class AWSRequestSignerMessagehandler : HttpClientHandler
{
    public AWSParams AWSParams { get; set; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Signing runs before base.SendAsync because the signature covers the request's headers.
        // The session token is null, so only a plain access key and secret key are used.
        await AwsSignatureVersion4.Private.Signer.SignAsync(request, null, Array.Empty<KeyValuePair<string, IEnumerable<string>>>(),
            DateTime.UtcNow, AWSParams.Region, AWSParams.ServiceName,
            new ImmutableCredentials(AWSParams.AccessKey, AWSParams.SecretKey, null));
        return await base.SendAsync(request, cancellationToken);
    }
}
