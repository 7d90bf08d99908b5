/*
 * Turns FHIR codings, resource references and resources into display-ready ReferenceDetailsDto
 * values. ReferenceDtoFromObject parses the reference URL through FromString, which splits it into
 * resource type and id and treats URLs under the active server's base URL as local. It then picks
 * a display label through a fallback chain. Null inputs produce empty strings, empty lists or
 * empty DTOs rather than null.
 */
using Hl7.Fhir.Introspection;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using Hl7.FhirPath;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.Helpers;

public static class FhirResourceHelper
{
    /// <summary>
    /// Prefers the human-readable Display and falls back to Code, which may itself be null; a null
    /// coding gives an empty string.
    /// </summary>
    public static string CodingToDisplayValue(this Coding coding)
    {
        if (coding != null)
        {
            if (!string.IsNullOrEmpty(coding.Display))
            {
                return coding.Display;
            }
            return coding.Code;
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Null entries are skipped, so the result can be shorter than the input.
    /// </summary>
    public static List<ReferenceDetailsDto> ReferencesDtoFromObjectList(this List<ResourceReference> references)
    {
        var list = new List<ReferenceDetailsDto>();
        if (references != null)
        {
            foreach (var reference in references)
            {
                if (reference != null)
                {
                    var referenceDto = ReferenceDtoFromObject(reference);
                    if (referenceDto != null)
                    {
                        list.Add(referenceDto);
                    }
                }
            }
        }
        return list;
    }
    
    /// <summary>
    /// Builds DTOs directly from resource instances, using the type name as both Type and Display.
    /// </summary>
    public static List<ReferenceDetailsDto> ReferenceDtoFromResourceList(List<Resource> resources)
    {
        var list = new List<ReferenceDetailsDto>();
        if (resources != null && resources.Any())
        {
            foreach (var resource in resources)
            {
                if (resource != null)
                {
                    var id = resource.Id;
                    var type = resource.TypeName;

                    var refDto = new ReferenceDetailsDto
                    {
                        Type = type,
                        Guid = id,
                        Display = type
                    };
                    list.Add(refDto);
                }
            }
        }
        return list;
    }
    
    /// <summary>
    /// Label precedence is the reference's own Display, then the parsed Type (unless it is
    /// CidOrUrn), then the Guid for CidOrUrn, then the reference's Type, then its Identifier value,
    /// and finally the raw URL. A null reference yields an empty DTO.
    /// </summary>
    public static ReferenceDetailsDto ReferenceDtoFromObject(this ResourceReference reference)
    {
        if (reference != null)
        {
            var refDto = FromString(reference.Url?.ToString());
            if (refDto != null) //null means incorrect format
            {
                if (!string.IsNullOrEmpty(reference.Display))
                {
                    refDto.Display = reference.Display;
                }
                else if (!string.IsNullOrEmpty(refDto.Type) && refDto.Type != "CidOrUrn") //for contained resources refDto will contain reference to object type
                {
                    refDto.Display = refDto.Type;
                }
                else if (refDto.Type == "CidOrUrn") /// show Guid only when Reference.Display is null
                {
                    refDto.Display = refDto.Guid;
                }
                else if (!string.IsNullOrEmpty(reference.Type)) //there is no info about target resource object, but info about type will be probably shown in the url we have
                {
                    refDto.Display = reference.Type;
                }
                else if (reference.Identifier != null && !string.IsNullOrEmpty(reference.Identifier.Value))
                {
                    refDto.Display = reference.Identifier.Value;
                }
                else
                {
                    refDto.Display = reference.Url?.ToString();
                }
                return refDto;
            }
        }
        return new ReferenceDetailsDto();    
    }

    public static ReferenceDetailsDto FromString(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            ///is it local resource?
            if (url.ToLower().StartsWith(ServerProvider.ActiveServer.Url.ToLower()))
            {
                url = url.Remove(0, ServerProvider.ActiveServer.Url.Length);
                url = url.TrimStart('/');
                var array = url.Split('/');

                if (array != null && array.Count() == 2) //example url Patient/guid
                {
                    return new ReferenceDetailsDto { Type = array[0], Guid = array[1] };
                }
            }
            else
            {
                // Other URLs need at least two segments whose first parses as a FhirObjectType.
                // Everything after the first segment is rejoined as the Guid, so
                // Organization/1/_history/2 gives Guid 1/_history/2.
                url = url.TrimStart('/');
                var array = url.Split('/');

                if (array != null && array.Count() > 1)
                {
                    Enum.TryParse(array[0], out FhirObjectType referenceObjectType);

                    //this check also ignores format http://hl7.org/test/fhir where there should be resource type and also guid.
                    if (referenceObjectType != FhirObjectType.NotSpecified)
                    {
                        var reference = new ReferenceDetailsDto();
                        reference.Type = array[0];
                        var guidList = new List<string>(array);
                        guidList.RemoveAt(0);
                        reference.Guid = string.Join('/', guidList);
                        return reference;
                    }
                }
            }

        }
        // An unparsed URL ends up only as Display, carrying the value as altered above; for
        // example, a local URL with three segments keeps its server prefix stripped.
        return new ReferenceDetailsDto() { Display = url };
    }
        
}
