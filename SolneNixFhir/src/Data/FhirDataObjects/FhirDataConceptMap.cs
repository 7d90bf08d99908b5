/*
 * Gathers ConceptMap resources and exposes them either as one JSON array or as a list of
 * ConceptMapDto rows. Resources enter only through AddResource, and the two output methods read
 * the list without changing it. Each MapToDto call builds fresh DTOs.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataConceptMap : IFhirDataObj
    {
        private List<ConceptMap> ConceptMaps { get; set; }

        public FhirDataConceptMap()
        {
            ConceptMaps = new List<ConceptMap>();
        }
        public bool AddResource(Resource resource)
        {
            // Any other resource type is rejected with false and the list is left as it was, which
            // lets the caller see whether the resource was taken.
            if (resource is ConceptMap model)
            {
                ConceptMaps.Add(model);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(ConceptMaps, typeof(List<ConceptMap>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var result = new List<BaseDto>();
            foreach (var conceptMap in ConceptMaps)
            {
                // The DTO holds a reference to the same ConceptMap, not a copy. Edits made through
                // FhirConceptMap or BaseResource therefore change what SerializeData later writes.
                var dto = new ConceptMapDto()
                {
                    ID = conceptMap.Id,
                    FhirObjectType = FhirObjectType.ConceptMap,
                    FhirConceptMap = conceptMap,
                    BaseResource = conceptMap,
                    FhirId = conceptMap.Id,
                    LastUpdated = conceptMap.Meta?.LastUpdated?.DateTime,
                    Title = conceptMap.Title,
                    Name = conceptMap.Name,
                    Status = conceptMap.Status?.ToString(),
                    Purpose = conceptMap.Purpose?.ToString(),
                    Description = conceptMap.Description?.ToString(),
                };
                result.Add(dto);
            }
            return result;
        }
    }
