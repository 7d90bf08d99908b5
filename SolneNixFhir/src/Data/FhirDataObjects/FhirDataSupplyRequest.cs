/*
 * Collects SupplyRequest resources and exposes them as JSON or as table rows. AddResource accepts
 * only this type, and SerializeData writes the stored list as it is. MapToDto builds one
 * SupplyRequestDto per record in insertion order, formatting coded, quantity and time values as
 * text and turning references into reference DTOs.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds only SupplyRequest resources and maps each to one table row.
    /// </summary>
    public class FhirDataSupplyRequest : IFhirDataObj
    {
        /// <summary>
        /// Filled only by AddResource and read by the other two methods; it starts empty, so
        /// MapToDto on a fresh holder returns an empty list.
        /// </summary>
        private List<SupplyRequest> SupplyRequests { get; set; }

        public FhirDataSupplyRequest()
        {
            SupplyRequests = new();
        }

        /// <summary>
        /// Returns false for any other resource type so it is not kept here.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SupplyRequest supplyRequest)
            {
                SupplyRequests.Add(supplyRequest);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the collected list as one JSON array, empty if nothing was added.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SupplyRequests, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SupplyRequests.ForEach(supplyRequest =>
            {
                // Status and Priority are nullable enum values, so ToString gives the member name
                // when set and the row field stays null when unset. Requester is a single
                // reference and Supplier a list, which is why they go through different helpers.
                var dtoItem = new SupplyRequestDto()
                {
                    ID = supplyRequest.Id,
                    FhirObjectType = FhirObjectType.SupplyRequest,
                    FhirSupplyRequest = supplyRequest,
                    BaseResource = supplyRequest,
                    FhirId = supplyRequest.Id,
                    Identifiers = ToStringHelper.IdentifierToString(supplyRequest.Identifier),
                    LastUpdated = supplyRequest.Meta?.LastUpdated?.DateTime,
                    Status = supplyRequest.Status?.ToString(),
                    Priority = supplyRequest.Priority?.ToString(),
                    Category = ToStringHelper.CodeableConceptToCellString(supplyRequest.Category),
                    Quantity = ToStringHelper.DataTypeObjectToString(supplyRequest.Quantity),
                    Occurrence = ToStringHelper.DataTypeObjectToString(supplyRequest.Occurrence),
                    Requester = FhirResourceHelper.ReferenceDtoFromObject(supplyRequest.Requester),
                    Supplier = FhirResourceHelper.ReferencesDtoFromObjectList(supplyRequest.Supplier)
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
