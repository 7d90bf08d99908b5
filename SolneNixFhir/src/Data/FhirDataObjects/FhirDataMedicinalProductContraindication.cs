/*
 * Collects MedicinalProductContraindication resources through AddResource, serializes the stored
 * list as one JSON array, and maps each resource to a DTO in insertion order. Unlike most other
 * mappers here, it sets no Identifiers field. Its display fields are disease, disease status and
 * comorbidity, each turned into cell text by ToStringHelper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataMedicinalProductContraindication : IFhirDataObj
    {
        private List<MedicinalProductContraindication> MedicinalProductContraindications { get; set; }

        public FhirDataMedicinalProductContraindication()
        {
            MedicinalProductContraindications = new List<MedicinalProductContraindication>();
        }

        public bool AddResource(Resource resource)
        {
            // Only this resource type is kept. Any other type yields false and leaves the list
            // unchanged.
            if (resource is MedicinalProductContraindication item)
            {
                MedicinalProductContraindications.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // An empty list serializes to an empty JSON array.
            return JsonSerializer.Serialize(MedicinalProductContraindications, typeof(List<MedicinalProductContraindication>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            // Disease and DiseaseStatus are single concepts, so they go through the single-concept
            // formatter. Comorbidity is a list, so it uses the list formatter. ID and FhirId are
            // both the resource id.
            foreach (var item in MedicinalProductContraindications)
            {
                // make dto
                var dto = new MedicinalProductContraindicationDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductContraindication,
                    FhirMedicinalProductContraindication = item,
                    BaseResource = item,
                    FhirId = item.Id,

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Disease = ToStringHelper.CodeableConceptToCellString(item.Disease),
                    DiseaseStatus = ToStringHelper.CodeableConceptToCellString(item.DiseaseStatus),
                    Comorbidity = ToStringHelper.CodeableConceptsListToCellString(item.Comorbidity),
                };

                retList.Add(dto);
            }

            return retList;
        }

    }
}
