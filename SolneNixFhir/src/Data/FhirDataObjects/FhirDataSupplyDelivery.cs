/*
 * Gathers SupplyDelivery resources and offers them as JSON or as SupplyDeliveryDto rows. Mapping
 * builds most fields in one initializer, then sets SuppliedItem afterwards, because its text
 * depends on whether the supplied item is a reference or another data type.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataSupplyDelivery : IFhirDataObj
    {
        private List<SupplyDelivery> SupplyDeliverys { get; set; }

        public FhirDataSupplyDelivery()
        {
            SupplyDeliverys = new();
        }

        /// <summary>
        /// Only SupplyDelivery resources are stored; other types return false and leave the list
        /// unchanged.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SupplyDelivery supplyDelivery)
            {
                SupplyDeliverys.Add(supplyDelivery);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SupplyDeliverys, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SupplyDeliverys.ForEach(supplyDelivery =>
            {
                // Supplier maps a single reference, while Receiver maps the whole list of
                // references. Status stays null when absent.
                var dtoItem = new SupplyDeliveryDto()
                {
                    ID = supplyDelivery.Id,
                    FhirObjectType = FhirObjectType.SupplyDelivery,
                    FhirSupplyDelivery = supplyDelivery,
                    BaseResource = supplyDelivery,
                    FhirId = supplyDelivery.Id,
                    Identifiers = ToStringHelper.IdentifierToString(supplyDelivery.Identifier),
                    LastUpdated = supplyDelivery.Meta?.LastUpdated?.DateTime,
                    Status = supplyDelivery.Status?.ToString(),
                    Type = ToStringHelper.DataTypeObjectToString(supplyDelivery.Type),
                    Occurrence = ToStringHelper.DataTypeObjectToString(supplyDelivery.Occurrence),
                    Supplier = FhirResourceHelper.ReferenceDtoFromObject(supplyDelivery.Supplier),
                    Receiver = FhirResourceHelper.ReferencesDtoFromObjectList(supplyDelivery.Receiver),
                };
                // A reference item is first turned into a reference DTO and then into cell text.
                // The type check is false when SuppliedItem or its Item is null, so those cases go
                // to the else branch.
                if (supplyDelivery.SuppliedItem?.Item is ResourceReference)
                {
                    ResourceReference resource = (ResourceReference)supplyDelivery.SuppliedItem?.Item;
                    dtoItem.SuppliedItem = ToStringHelper.ResourceToCellString(FhirResourceHelper.ReferenceDtoFromObject(resource));
                }
                else
                {
                    // Receives every non-reference item, including null when SuppliedItem or its
                    // Item is missing.
                    dtoItem.SuppliedItem = ToStringHelper.DataTypeObjectToString(supplyDelivery.SuppliedItem?.Item);
                }
                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
