/*
 * Gathers Immunization resources into a private list and exposes them as JSON or as DTOs.
 * AddResource is the only way in and ignores other resource types. SerializeData and MapToDto both
 * read the accumulated list and produce one output item per stored resource, in the order the
 * resources were added.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataImmunization : IFhirDataObj
{
    private List<Immunization> Immunizations { get; set; }

    public FhirDataImmunization()
    {
        Immunizations = new List<Immunization>();
    }

    /// <summary>
    /// A false result means the resource was not an Immunization and nothing was stored. No check
    /// for duplicates is made.
    /// </summary>
    public bool AddResource(Resource resource)
    {
        if (resource is Immunization t)
        {
            Immunizations.Add(t);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // The caller's JsonSerializerOptions are passed straight through, so they control naming
        // and formatting of the output.
        return JsonSerializer.Serialize(Immunizations, typeof(List<Immunization>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (Immunization immunizationItem in Immunizations)
        {
            // Note, ProtocolApplied, Performer and Reaction are reached with ?., so a missing list
            // passes null to the helper instead of throwing here. TargetDisease flattens the
            // diseases of every protocol entry: entries with one and two diseases give three
            // concepts in one cell. Dose keeps only the number of DoseQuantity and not its unit.
            // Performers and Reactions hold the actor and detail reference of each entry.
            ImmunizationDto dtoObj = new ImmunizationDto
            {
                ID = immunizationItem.Id,
                FhirObjectType = FhirObjectType.Immunization,
                LastUpdated = immunizationItem.Meta?.LastUpdated?.DateTime,
                FhirImmunization = immunizationItem,
                BaseResource = immunizationItem,
                FhirId = immunizationItem.Id,
                Identifiers = immunizationItem.Identifier.IdentifierToString(),
                Status = immunizationItem.Status?.ToString(),
                StatusReason = immunizationItem.StatusReason.DataTypeObjectToString(),
                VaccineCode = immunizationItem.VaccineCode.DataTypeObjectToString(),
                Occurrance = immunizationItem.Occurrence?.ToString(),
                LotNumber = immunizationItem.LotNumber,
                Site = immunizationItem.Site.DataTypeObjectToString(),
                Route = immunizationItem.Route.DataTypeObjectToString(),
                Dose = immunizationItem.DoseQuantity?.Value?.ToString(),
                Note = (immunizationItem.Note?.Select(a => a.Text?.ToString())
                                      .ToList())
                                      .ListToCellString(),
                ReasonCode = immunizationItem.ReasonCode.CodeableConceptsListToCellString(),
                TargetDisease = (immunizationItem.ProtocolApplied?.SelectMany(a => a.TargetDisease)
                                                .ToList())
                                                .CodeableConceptsListToCellString(),
                Patient = immunizationItem.Patient.ReferenceDtoFromObject(),
                Encounter = immunizationItem.Encounter.ReferenceDtoFromObject(),
                Location = immunizationItem.Location.ReferenceDtoFromObject(),
                Manufacturer = immunizationItem.Manufacturer.ReferenceDtoFromObject(),
                Performers = (immunizationItem.Performer?.Select(a => a.Actor)
                                            .ToList())
                                            .ReferencesDtoFromObjectList(),
                Reactions = (immunizationItem.Reaction?.Select(a => a.Detail)
                                           .ToList())
                                           .ReferencesDtoFromObjectList()
            };
            result.Add(dtoObj);
        }

        return result;
    }
}
