/*
 * Works out which FHIR resource type a request URL addresses, returning it through an out
 * parameter and reporting success instead of throwing. One overload strips the server base from
 * the URL and takes the first path segment. The other parses an absolute URL and takes the last
 * segment that names a type. Stripping the base also tolerates a scheme mismatch between the
 * configured base and the URL.
 */
using SolneNix.Fhir.Data.Constants.Enums;

namespace Cyvoto.Client.Fhir.Data.Helpers;
public static class FhirClientHelper
{
    /// <summary>
    /// Takes the first path segment after the base, so Patient/123?_count=5 becomes Patient/123 and
    /// then Patient. Any exception gives false with Unknown.
    /// </summary>
    public static bool TryGetObjectTypeFromUrl(string url, string urlServerBase, out FhirObjectType fhirObjectType)
    {
        fhirObjectType = FhirObjectType.Unknown;

        try
        {
            if (url == null)
                return false;

            string relativeUrl = FhirClientHelper.RemoveServerBaseUrl(url, urlServerBase);
            if (relativeUrl.StartsWith('/') && url.Length > 0)
                relativeUrl = relativeUrl.Substring(1);
            string path = relativeUrl.Split('?', StringSplitOptions.None).FirstOrDefault();
            if (path == null)
                return false;
            string resourceTypeName = path.Split('/', StringSplitOptions.None).FirstOrDefault();
            object parsedType;
            // The parse is case-sensitive, so patient in lowercase fails, and an empty segment
            // fails too.
            if (!Enum.TryParse(typeof (FhirObjectType), resourceTypeName, out parsedType))
                return false;
            fhirObjectType = (FhirObjectType) parsedType;
            return true;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Expects an absolute URL; a relative one makes the Uri constructor throw, which is caught and
    /// returns false.
    /// </summary>
    public static bool TryGetObjectTypeFromUrl(string fullUrl, out FhirObjectType fhirObjectType)
    {
        fhirObjectType = FhirObjectType.Unknown;
        try
        {
            // Segments keep their trailing slash, so a path ending in Patient/123/_history/2
            // yields Patient/, 123/, _history/ and 2. Numeric segments are excluded because
            // Enum.TryParse accepts numeric text, and the last segment that still parses,
            // Patient/, is the one chosen.
            string resourceTypeName = new Uri(fullUrl).Segments.LastOrDefault(segment => !Guid.TryParse(segment, out Guid _) && !int.TryParse(segment.TrimEnd('/'), out int _) && Enum.TryParse(typeof (FhirObjectType), segment.TrimEnd('/'), out object _));
            if (resourceTypeName != null)
            {
                // The chosen segment still carries its slash, which has to go before the final
                // parse.
                if (resourceTypeName.LastOrDefault() == '/')
                    resourceTypeName = resourceTypeName.TrimEnd('/');
                object parsedType;
                if (!Enum.TryParse(typeof (FhirObjectType), resourceTypeName, out parsedType))
                    return false;
                fhirObjectType = (FhirObjectType) parsedType;
                return true;
            }
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Returns the URL relative to the server base, or the input unchanged when it isn't an
    /// absolute URI or doesn't contain the base.
    /// </summary>
    private static string RemoveServerBaseUrl(string fullUrlOrParts, string serverBaseUrl)
    {
        string relativeUrl = fullUrlOrParts;
        // UriBuilder supplies http when the base has no scheme.
        UriBuilder uriBuilder = new UriBuilder(serverBaseUrl);
        Uri result;
        // Keeps the input's path and query text as written rather than normalized before it is
        // compared with the base.
        UriCreationOptions uriCreationOptions = new UriCreationOptions
        {
            DangerousDisablePathAndQueryCanonicalization = true
        };
        if (Uri.TryCreate(fullUrlOrParts, in uriCreationOptions, out result))
        {
            // This is a plain substring match, and Replace removes every occurrence of the base
            // text.
            if (result.AbsoluteUri.Contains(uriBuilder.Uri.AbsoluteUri))
            {
                relativeUrl = result.AbsoluteUri.Replace(uriBuilder.Uri.AbsoluteUri, "");
            }
            else
            {
                // Retries with the other scheme, so a base given over http still matches an https
                // URL, and the reverse.
                if (uriBuilder.Scheme == "http")
                    uriBuilder.Scheme = Uri.UriSchemeHttps;
                else if (uriBuilder.Scheme == "https")
                    uriBuilder.Scheme = Uri.UriSchemeHttp;
                // Port -1 means the scheme default, so the rebuilt base prints without a port; a
                // base with a custom port loses that port here.
                uriBuilder.Port = -1;
                if (result.AbsoluteUri.Contains(uriBuilder.Uri.AbsoluteUri))
                    relativeUrl = result.AbsoluteUri.Replace(uriBuilder.Uri.AbsoluteUri, "");
            }
        }
        return relativeUrl;
    }
}
