/*
 * Gathers ChargeItem resources and renders them either as a JSON array or as ChargeItemDto rows.
 * Each row holds status, occurrence, code, quantity, reasons and the subject and context
 * references.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataChargeItem : IFhirDataObj
{
    private List<Hl7.Fhir.Model.ChargeItem> ChargeItems { get; set; }

    public FhirDataChargeItem()
    {
        ChargeItems = new List<Hl7.Fhir.Model.ChargeItem>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns false without storing when the resource is not a ChargeItem.
        if (resource is not Hl7.Fhir.Model.ChargeItem item)
            return false;

        ChargeItems.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ChargeItems, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        ChargeItemDto? tempObj;
        foreach (var fd in ChargeItems)
        {
            // Occurrence is a FHIR choice element and is passed to the generic data-type formatter
            // whatever its concrete type. It lands in the DTO property spelled Occurance. Reason
            // is a list of concepts; Subject and Context are single references.
            tempObj = new ChargeItemDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.ChargeItem,
                FhirChargeItem = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Status = fd.Status?.ToString(),
                Occurance = fd.Occurrence.DataTypeObjectToString(),
                Code = fd.Code.DataTypeObjectToString(),
                Quantity = fd.Quantity.DataTypeObjectToString(),
                Reason = fd.Reason.CodeableConceptsListToCellString(),
                Subject = fd.Subject.ReferenceDtoFromObject(),
                Context = fd.Context.ReferenceDtoFromObject()
            };
            dtoList.Add(tempObj);
        }
        // Returns the list even when no charge items were added, never null.
        return dtoList;
    }
}
