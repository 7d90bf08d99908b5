using Cyvoto.Client.Fhir.Data.Access;

namespace SolneNix.Fhir.Data.Access;

/// <summary>
/// One saved FHIR server with its categories and authentication settings, as stored in the
/// encrypted servers file.
/// </summary>
public class FhirServer
{
    public string ID { get; set; }
    public string Name { get; set; }
    public string Url { get; set; }
    public bool CurrentlyActive { get; set; }
    public List<FhirServerCategory> Categories { get; set; } = new();
    public AuthenticationType AuthenticationType { get; set; }
    public Oauth2Params Oauth2Params { get; set; }
    /// <summary>
    /// Azure settings of older servers files; converted to Oauth2Params on start.
    /// </summary>
    public AzureOauth2Params OauthParams { get; set; }
    public AWSParams AWSParams { get; set; }
    public GCPParams GCPParams { get; set; }
    public Dictionary<string, string> Headers { get; set; } = new();

    /// <summary>
    /// The key or value of the n-th header, or null when there is none.
    /// </summary>
    public string HeaderItem(int index, HeaderType type) => Item(Headers, index, type);

    /// <summary>
    /// The key or value of the n-th custom OAuth2 parameter, or null when there is none.
    /// </summary>
    public string OauthCustomItem(int index, HeaderType type) => Item(Oauth2Params?.CustomParams, index, type);

    private static string Item(Dictionary<string, string> items, int index, HeaderType type)
    {
        if (items == null || index >= items.Count)
        {
            return null;
        }

        var item = items.ElementAt(index);
        return type == HeaderType.Key ? item.Key : item.Value;
    }
}

public class Oauth2Params
{
    public string TokenEndpoint { get; set; }
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string GrantType { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public Dictionary<string, string> CustomParams { get; set; } = new();
}

public class AzureOauth2Params
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string GrantType { get; set; }
    public string TenantId { get; set; }
    public string Resource { get; set; }
}

public class AWSParams
{
    public string AccessKey { get; set; }
    public string SecretKey { get; set; }
    public string Region { get; set; }
    public string ServiceName { get; set; }
}

public class GCPParams
{
    /// <summary>
    /// The service account's JSON key file, as text.
    /// </summary>
    public string File { get; set; }
}

public class CurrentToken
{
    public string UniqueValue { get; set; }
    public string Token { get; set; }
    public DateTime TokeExpiryTime { get; set; }
    public bool NeverExpires { get; set; }
}

public enum HeaderType
{
    Key,
    Value
}

public enum AuthenticationType
{
    None,
    Oauth2BearerToken,
    AwsSignature,
    GcpFhirStore,
    AzureBearerToken
}
