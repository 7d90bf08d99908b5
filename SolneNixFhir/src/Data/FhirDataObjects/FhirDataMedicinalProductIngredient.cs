/*
 * Gathers MedicinalProductIngredient resources from a stream of generic resources and turns the
 * gathered set into either one JSON array or a list of DTO rows. AddResource fills the private
 * list, and SerializeData and MapToDto both read it in insertion order without changing it.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductIngredient : IFhirDataObj
    {



        List<MedicinalProductIngredient> MedicinalProductIngredients { get; set; } = new List<MedicinalProductIngredient>();

        public FhirDataMedicinalProductIngredient()
        {

        }


        /// <summary>
        /// A type pattern never matches null, so null and other resource types return false and
        /// leave the list alone; adding the same resource twice stores it twice.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductIngredient item)
            {
                MedicinalProductIngredients.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductIngredients, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductIngredients)

            {
                // This resource holds a single Identifier, so it is wrapped in a one-element list
                // for the list-based helper; ID and FhirId both carry the resource Id, and the
                // resource itself is kept twice, once typed and once as BaseResource.
                var recordObj = new MedicinalProductIngredientDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductIngredient,

                    FhirMedicinalProductIngredient = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    Identifiers = ToStringHelper.IdentifierToString(new List<Identifier> { factObj.Identifier }),

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,
                    

                    Role = ToStringHelper.CodeableConceptToCellString(factObj.Role),
                    AllergenicIndicator = factObj.AllergenicIndicator?.ToString(),
                    Manufacturer = FhirResourceHelper.ReferencesDtoFromObjectList(factObj.Manufacturer),



                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
