/*
 * Gathers FHIR Slot resources and exposes them as serialized JSON or as SlotDto rows for display.
 * AddResource is the only way in: it keeps Slots, rejects everything else with false, and appends
 * without checking for duplicates. SerializeData and MapToDto both work over that one accumulated
 * list and leave it unchanged, so they can be called repeatedly and in either order.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataSlot : IFhirDataObj
{
    /// <summary>
    /// Insertion-ordered store shared by the serializer and the DTO mapper; it starts empty rather
    /// than null.
    /// </summary>
    private List<Slot> Slots { get; set; }

    public FhirDataSlot()
    {
        Slots = new List<Slot>();
    }

    public bool AddResource(Resource resource)
    {
        // A null or non-Slot resource fails the type test and returns false without being stored.
        if (resource is not Slot slot) return false;
        
        Slots.Add(slot);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Slots, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // Each stored Slot yields exactly one SlotDto; when no Slots were added, the result is
        // empty.
        foreach (var entry in Slots)
        {
            // The three coded lists go through the list formatter, while AppointmentType, Start
            // and End go through the generic DataTypeObjectToString. The raw Slot is kept in both
            // FhirSlot and BaseResource.
            var dtoToAdd = new SlotDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.Slot,
                FhirSlot = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(entry.Identifier),
                ServiceCategory = ToStringHelper.CodeableConceptsListToCellString(entry.ServiceCategory),
                ServiceType = ToStringHelper.CodeableConceptsListToCellString(entry.ServiceType),
                Specialty =  ToStringHelper.CodeableConceptsListToCellString(entry.Specialty),
                AppointmentType =  ToStringHelper.DataTypeObjectToString(entry.AppointmentType),
                Status = entry.Status?.ToString(),
                Start = ToStringHelper.DataTypeObjectToString(entry.Start),
                End = ToStringHelper.DataTypeObjectToString(entry.End),
                Comment = entry.Comment?.ToString(),
                Schedule = FhirResourceHelper.ReferenceDtoFromObject(entry.Schedule)
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
