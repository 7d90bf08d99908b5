/*
 * Provides static helpers for FHIR resource handling: checking a resource type's flags, pulling
 * the query string and the `_skip` paging value out of a request URI, and serializing a DTO's
 * underlying resource to indented JSON.
 */
using System.Text.Json;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using Hl7.FhirPath;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.Helpers;

public static class ResourceHelper
{
    const string SkipParam = "_skip";

    public static bool IsResourceIncomplete(FhirObjectType resourceType)
    {
        return IncompleteResources.Contains(resourceType);
    }

    public static bool ResourceHasAttachment(FhirObjectType resource)
    {
        switch (resource)
        {
            ///https://www.hl7.org/fhir/codesystem-resource-types.html
            case FhirObjectType.DocumentReference:
            case FhirObjectType.Patient:
            case FhirObjectType.Binary:
                return true;
        }
        return false;
    }

    public static string ExtractQueryString(Uri url)
    {
        var resultString = string.Empty;
        if (url != null && !string.IsNullOrEmpty(url.Query))
        {
            var queryStartIndex = url.Query.IndexOf('?');
            if (queryStartIndex != -1)
            {
                resultString = url.Query.Substring(queryStartIndex + 1);
            }
        }
        return resultString;
    }

    /// <summary>
    /// A result of -1 means no `_skip` value was found or it could not be parsed.
    /// </summary>
    public static int ExtractSkipParameter(Uri url)
    {
        var resultNumber = -1;
        if (url != null && !string.IsNullOrEmpty(url.Query))
        {
            var skipIndex = url.Query.LastIndexOf(SkipParam);
            if (skipIndex != -1)
            {
                // Steps past "_skip" and its '=' and reads up to the next '&', so
                // "?_count=10&_skip=20" gives 20.
                resultNumber = Common.Helpers.String.ToIntDef(url.Query.Substring(skipIndex + SkipParam.Length + 1).Split('&')[0], -1);
            }
        }
        return resultNumber;
    }
    
    public static string GetBaseResourceJSON(BaseDto resource)
    {
        try 
        {
            var options = new JsonSerializerOptions().ForFhir(Hl7.Fhir.Model.ModelInfo.ModelInspector);
            options.WriteIndented = true;

            var json = JsonSerializer.Serialize(resource.BaseResource, options);
            return json ?? string.Empty;
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }

        // Returns null after a serialization failure, unlike the empty string returned for a null
        // result.
        return null;
    }
}
