/*
 * Accumulates MedicinalProductPharmaceutical resources and later emits them as a JSON array or as
 * one DTO per resource. AddResource is the only writer to the private list; SerializeData and
 * MapToDto only read it, so they can be called in any order and repeatedly.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductPharmaceutical : IFhirDataObj
    {



        /// <summary>
        /// Shared by all methods and never cleared, so a long-lived instance keeps every resource
        /// it has accepted.
        /// </summary>
        List<MedicinalProductPharmaceutical> MedicinalProductPharmaceuticals { get; set; } = new List<MedicinalProductPharmaceutical>();

        public FhirDataMedicinalProductPharmaceutical()
        {

        }


        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductPharmaceutical item)
            {
                MedicinalProductPharmaceuticals.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductPharmaceuticals, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductPharmaceuticals)

            {
                // Each resource maps to exactly one DTO; the typed resource property and
                // BaseResource point to the same object, and LastUpdated becomes null if Meta or
                // its timestamp is absent.
                var recordObj = new MedicinalProductPharmaceuticalDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductPharmaceutical,

                    FhirMedicinalProductPharmaceutical = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    Identifiers = ToStringHelper.IdentifierToString(factObj.Identifier),

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    AdministrableDoseForm = ToStringHelper.CodeableConceptToCellString(factObj.AdministrableDoseForm),
                    UnitOfPresentation = ToStringHelper.CodeableConceptToCellString(factObj.UnitOfPresentation),
                    
                    


                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
