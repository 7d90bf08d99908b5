/*
 * Buffers MedicinalProductManufactured resources and renders them either as a serialized JSON
 * array or as DTO rows. Resources enter only through AddResource, and both readers walk the same
 * private list in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductManufactured : IFhirDataObj
    {



        List<MedicinalProductManufactured> MedicinalProductManufactureds { get; set; } = new List<MedicinalProductManufactured>();

        public FhirDataMedicinalProductManufactured()
        {

        }


        /// <summary>
        /// Returns true only when the resource is a MedicinalProductManufactured; anything else,
        /// including null, is rejected so the caller can offer it elsewhere.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductManufactured item)
            {
                MedicinalProductManufactureds.Add(item);

                return true;
            }

            return false;
        }



        /// <summary>
        /// Serializes the raw resource list with the caller's options through System.Text.Json, so
        /// naming and formatting follow those options rather than a FHIR-specific serializer.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductManufactureds, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductManufactureds)

            {
                // Quantity is passed to the general data-type helper, while the dose form and unit
                // of presentation use the CodeableConcept helper.
                var recordObj = new MedicinalProductManufacturedDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductManufactured,

                    FhirMedicinalProductManufactured = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    ManufacturedDoseForm = ToStringHelper.CodeableConceptToCellString(factObj.ManufacturedDoseForm),
                    UnitOfPresentation = ToStringHelper.CodeableConceptToCellString(factObj.UnitOfPresentation),
                    Quantity = ToStringHelper.DataTypeObjectToString(factObj.Quantity),
                    

                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
