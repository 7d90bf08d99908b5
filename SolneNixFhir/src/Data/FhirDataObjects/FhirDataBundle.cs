/*
 * Stores Bundle resources and either maps each one to a BundleDto or serializes them all as one
 * JSON array. The bundle entries themselves are not read or unpacked here.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataBundle : IFhirDataObj
{
    private List<Hl7.Fhir.Model.Bundle> Bundles { get; set; }

    public FhirDataBundle()
    {
        Bundles = new List<Hl7.Fhir.Model.Bundle>();
    }

    public bool AddResource(Resource resource)
    {
        if (resource is not Hl7.Fhir.Model.Bundle item)
            return false;

        Bundles.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Serializes the whole list with the caller's options, so naming and indentation are set
        // outside this class.
        return JsonSerializer.Serialize(Bundles, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        BundleDto? tempObj;
        foreach (var fd in Bundles)
        {
            // A Bundle has a single Identifier, so it is wrapped in a list to reuse the list
            // formatter. Type and Total become null when absent because of the null-conditional
            // calls.
            tempObj = new BundleDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.Bundle,
                FhirBundle = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = new List<Identifier> { fd.Identifier }.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Type = fd.Type?.ToString(),
                Timestamp = fd.Timestamp.DataTypeObjectToString(),
                Total = fd.Total?.ToString()
            };
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
