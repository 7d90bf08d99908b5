/*
 * Gathers NutritionOrder resources and turns them either into one JSON array or into
 * NutritionOrderDto rows for display. Both outputs draw on one private list that only AddResource
 * fills, so they contain whatever was added up to that point, in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataNutritionOrder : IFhirDataObj
    {
        private List<NutritionOrder> NutritionOrders { get; set; }

        public FhirDataNutritionOrder()
        {
            NutritionOrders = new List<NutritionOrder>();
        }

        /// <summary>
        /// Type check first: a NutritionOrder is appended and true returned; anything else returns
        /// false and changes nothing. Repeated adds of the same object are kept as separate
        /// entries.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is NutritionOrder ns)
            {
                NutritionOrders.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // The list's runtime type is passed so that all orders serialize together as a JSON
            // array with the caller's options.
            return JsonSerializer.Serialize(NutritionOrders, NutritionOrders.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in NutritionOrders)
            {
                // Identifiers are flattened to one string, and the Patient and Encounter
                // references are turned into reference DTOs by the helpers. LastUpdated stays null
                // when Meta or its timestamp is missing.
                NutritionOrderDto curDto = new NutritionOrderDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.NutritionOrder,
                    FhirNutritionOrder = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),
                    Status = item.Status?.ToString(),
                    Intent = item.Intent?.ToString(),
                    DateTime = item.DateTime,
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(item.Patient),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(item.Encounter)
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
