/*
 * Holds CapabilityStatement resources and emits either a JSON array of them or one
 * CapabilityStatementDto for each. Name, title, version and date are copied across as display
 * fields.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCapabilityStatement : IFhirDataObj
{
    private List<Hl7.Fhir.Model.CapabilityStatement> CapabilityStatements { get; set; }

    public FhirDataCapabilityStatement()
    {
        CapabilityStatements = new List<Hl7.Fhir.Model.CapabilityStatement>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns false for other resource types and leaves the list unchanged.
        if (resource is not Hl7.Fhir.Model.CapabilityStatement item)
            return false;

        CapabilityStatements.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CapabilityStatements, opts);
    }


    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        CapabilityStatementDto? tempObj;
        foreach (var fd in CapabilityStatements)
        {
            // No Identifiers value is set here, unlike the other mappers in this folder. Name,
            // Title, Version and Date are passed through directly, and Description becomes null
            // when absent.
            tempObj = new CapabilityStatementDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.CapabilityStatement,
                FhirCapabilityStatement = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Name = fd.Name,
                Title = fd.Title,
                Description = fd.Description?.ToString(),
                Version = fd.Version,
                Date = fd.Date,
            };
            // One DTO per stored statement; an empty list yields an empty result.
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
