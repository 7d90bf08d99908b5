/*
 * Holds MedicinalProductInteraction resources accepted through AddResource and exposes them as a
 * JSON array or as one DTO per resource. The list is private and only grows, so each output
 * reflects every resource accepted so far, in order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductInteraction : IFhirDataObj
    {



        /// <summary>
        /// Starts empty: SerializeData then yields an empty JSON array and MapToDto an empty list.
        /// </summary>
        List<MedicinalProductInteraction> MedicinalProductInteractions { get; set; } = new List<MedicinalProductInteraction>();

        public FhirDataMedicinalProductInteraction()
        {

        }


        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductInteraction item)
            {
                MedicinalProductInteractions.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductInteractions, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductInteractions)

            {
                // Description is copied as-is, while Type, Effect and Incidence go through the
                // same CodeableConcept helper so all three share one cell format; LastUpdated
                // stays null when Meta or its timestamp is missing and otherwise keeps the clock
                // time without its offset.
                var recordObj = new MedicinalProductInteractionDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductInteraction,

                    FhirMedicinalProductInteraction = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    Description = factObj.Description,
                    Type = ToStringHelper.CodeableConceptToCellString(factObj.Type),
                    Effect = ToStringHelper.CodeableConceptToCellString(factObj.Effect),
                    Incidence = ToStringHelper.CodeableConceptToCellString(factObj.Incidence),



                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
