/*
 * Collects ObservationDefinition resources and exposes them as one JSON array or as
 * ObservationDefinitionDto rows. Both outputs read the same private list, which only AddResource
 * fills, in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataObservationDefinition : IFhirDataObj
    {
        private List<ObservationDefinition> ObservationDefinitions { get; set; }

        public FhirDataObservationDefinition()
        {
            ObservationDefinitions = new List<ObservationDefinition>();
        }

        /// <summary>
        /// Stores only ObservationDefinition resources and returns true; any other resource yields
        /// false and is not kept. Duplicates are stored again.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is ObservationDefinition ns)
            {
                ObservationDefinitions.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializing with the list's runtime type writes all stored definitions as a single
            // JSON array.
            return JsonSerializer.Serialize(ObservationDefinitions, ObservationDefinitions.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in ObservationDefinitions)
            {
                // Code and Method are single CodeableConcepts and use CodeableConceptToCellString,
                // while Category is a list and uses the list variant. PermittedDataType joins each
                // entry's ToString text with ", ", so two entries give "A, B" and an empty list
                // gives "".
                ObservationDefinitionDto curDto = new ObservationDefinitionDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.ObservationDefinition,
                    FhirObservationDefinition = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),
                    Code = ToStringHelper.CodeableConceptToCellString(item.Code),
                    Category = ToStringHelper.CodeableConceptsListToCellString(item.Category),
                    Method = ToStringHelper.CodeableConceptToCellString(item.Method),
                    PermittedDataType = string.Join(", ", item.PermittedDataType.Select(a => a.ToString()))
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
