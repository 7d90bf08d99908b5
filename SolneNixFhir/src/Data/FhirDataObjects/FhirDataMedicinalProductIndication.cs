/*
 * Collects MedicinalProductIndication resources, serializes them as one JSON array, and turns each
 * into a MedicinalProductIndicationDto. Resources enter only through AddResource and are kept in
 * arrival order without deduplication. The DTO carries no Identifiers field. It keeps the full
 * resource, the id, the last-update time and four concept fields rendered as cell text.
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
    public class FhirDataMedicinalProductIndication : IFhirDataObj
    {
        private List<MedicinalProductIndication> MedicinalProductIndications { get; set; }

        public FhirDataMedicinalProductIndication()
        {
            MedicinalProductIndications = new List<MedicinalProductIndication>();
        }

        public bool AddResource(Resource resource)
        {
            // Resources of other types are refused with false and are not stored.
            if (resource is MedicinalProductIndication item)
            {
                MedicinalProductIndications.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // The explicit List<MedicinalProductIndication> type makes the output a JSON array of
            // all stored indications.
            return JsonSerializer.Serialize(MedicinalProductIndications, typeof(List<MedicinalProductIndication>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            // DiseaseSymptomProcedure, DiseaseStatus and IntendedEffect are single concepts, so
            // they use the single-concept formatter. Comorbidity is a list and uses the list
            // formatter. LastUpdated is null when Meta or its timestamp is missing.
            foreach (var item in MedicinalProductIndications)
            {
                // make dto
                var dto = new MedicinalProductIndicationDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductIndication,
                    FhirMedicinalProductIndication = item,
                    BaseResource = item,
                    FhirId = item.Id,

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    DiseaseSymptomProcedure = ToStringHelper.CodeableConceptToCellString(item.DiseaseSymptomProcedure),
                    DiseaseStatus = ToStringHelper.CodeableConceptToCellString(item.DiseaseStatus),
                    Comorbidity = ToStringHelper.CodeableConceptsListToCellString(item.Comorbidity),
                    IntendedEffect = ToStringHelper.CodeableConceptToCellString(item.IntendedEffect),

                };

                retList.Add(dto);
            }

            return retList;
        }
    }
}
