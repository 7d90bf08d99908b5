/*
 * Accumulates FHIR Specimen resources and converts them on demand to JSON or to SpecimenDto rows.
 * AddResource filters by type and appends to a private list. SerializeData and MapToDto read that
 * list without modifying it, so their output reflects everything added so far.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataSpecimen : IFhirDataObj
{
    /// <summary>
    /// Stores accepted Specimens in arrival order; it is initialised empty so iteration is always
    /// possible.
    /// </summary>
    private List<Specimen> Specimens { get; set; }

    public FhirDataSpecimen()
    {
        Specimens = new List<Specimen>();
    }

    public bool AddResource(Resource resource)
    {
        // Null or non-Specimen input returns false and is not kept.
        if (resource is not Specimen specimen) return false;
        
        Specimens.Add(specimen);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Specimens, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // One DTO per stored Specimen, in the same order; no Specimens gives an empty list.
        foreach (var entry in Specimens)
        {
            // Container keeps only the value of the first identifier on the first container. For
            // example, containers holding [X1, X2] and [Y1] give X1. It is null when there are no
            // containers, the first has no identifiers, or any step is null.
            var dtoToAdd = new SpecimenDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.Specimen,
                FhirSpecimen = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(entry.Identifier),
                Status = entry.Status?.ToString(),
                Type = ToStringHelper.DataTypeObjectToString(entry.Type),
                Container = entry.Container?.FirstOrDefault()?.Identifier?.FirstOrDefault()?.Value,
                Subject = FhirResourceHelper.ReferenceDtoFromObject(entry.Subject),
                Request = FhirResourceHelper.ReferencesDtoFromObjectList(entry.Request)
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
