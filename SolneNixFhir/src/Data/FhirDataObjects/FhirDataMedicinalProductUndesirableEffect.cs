/*
 * Gathers MedicinalProductUndesirableEffect resources and converts the collection into JSON or DTO
 * rows. Resources arrive through AddResource as the base Resource type and are kept only when they
 * are this FHIR type or derive from it; the two output methods then walk that list in insertion
 * order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductUndesirableEffect : IFhirDataObj
    {



        List<MedicinalProductUndesirableEffect> MedicinalProductUndesirableEffects { get; set; } = new List<MedicinalProductUndesirableEffect>();

        public FhirDataMedicinalProductUndesirableEffect()
        {

        }


        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductUndesirableEffect item)
            {
                MedicinalProductUndesirableEffects.Add(item);

                return true;
            }

            return false;
        }



        /// <summary>
        /// Output is a JSON array of whatever was accepted; with nothing added it is an empty
        /// array.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductUndesirableEffects, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductUndesirableEffects)

            {
                // SymptomConditionEffect, Classification and FrequencyOfOccurrence each become one
                // cell string through the same CodeableConcept helper, and ID and FhirId both take
                // the resource Id.
                var recordObj = new MedicinalProductUndesirableEffectDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductUndesirableEffect,

                    FhirMedicinalProductUndesirableEffect = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    SymptomConditionEffect = ToStringHelper.CodeableConceptToCellString(factObj.SymptomConditionEffect),
                    Classification = ToStringHelper.CodeableConceptToCellString(factObj.Classification),
                    FrequencyOfOccurrence = ToStringHelper.CodeableConceptToCellString(factObj.FrequencyOfOccurrence),
                    


                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
