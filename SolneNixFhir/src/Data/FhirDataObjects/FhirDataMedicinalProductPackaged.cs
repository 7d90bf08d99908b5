/*
 * Collects MedicinalProductPackaged resources and offers two views of them: the whole list as JSON
 * and a flat DTO per resource. Both views read the private list that AddResource appends to, in
 * the order resources arrived.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMedicinalProductPackaged : IFhirDataObj
    {



        List<MedicinalProductPackaged> MedicinalProductPackageds { get; set; } = new List<MedicinalProductPackaged>();

        public FhirDataMedicinalProductPackaged()
        {

        }


        /// <summary>
        /// Appends without checking Id, so the same package added twice yields two JSON entries and
        /// two DTO rows.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProductPackaged item)
            {
                MedicinalProductPackageds.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MedicinalProductPackageds, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MedicinalProductPackageds)

            {
                // Identifier here is already a list and goes straight to the helper; Description
                // is copied unchanged and LegalStatusOfSupply is flattened to one cell string.
                var recordObj = new MedicinalProductPackagedDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductPackaged,

                    FhirMedicinalProductPackaged = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    Identifiers = ToStringHelper.IdentifierToString(factObj.Identifier),

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    Description = factObj.Description,
                    LegalStatusOfSupply = ToStringHelper.CodeableConceptToCellString(factObj.LegalStatusOfSupply),
                    


                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
