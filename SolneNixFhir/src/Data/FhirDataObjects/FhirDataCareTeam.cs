/*
 * Collects CareTeam resources and either maps each to a CareTeamDto or serializes the whole set as
 * a JSON array. The DTO carries the team's encounter and subject as reference DTOs.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCareTeam : IFhirDataObj
{
    private List<Hl7.Fhir.Model.CareTeam> CareTeams { get; set; }

    public FhirDataCareTeam()
    {
        // Starts empty, so SerializeData and MapToDto work before any resource is added.
        CareTeams = new List<Hl7.Fhir.Model.CareTeam>();
    }

    public bool AddResource(Resource resource)
    {
        if (resource is not Hl7.Fhir.Model.CareTeam item)
            return false;

        CareTeams.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CareTeams, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        CareTeamDto? tempObj;
        foreach (var fd in CareTeams)
        {
            // Encounter and Subject are single references, so the single-reference helper is used
            // rather than the list one. ID and FhirId both come from the resource id.
            tempObj = new CareTeamDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.CareTeam,
                FhirCareTeam = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Status = fd.Status?.ToString(),
                Category = fd.Category.CodeableConceptsListToCellString(),
                Name = fd.Name,
                Period = fd.Period.DataTypeObjectToString(),
                Encounter = fd.Encounter.ReferenceDtoFromObject(),
                Subject = fd.Subject.ReferenceDtoFromObject(),
            };
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
