/*
 * Collects OperationDefinition resources and produces either a JSON array of them or a list of
 * OperationDefinitionDto rows. These rows copy plain values straight from each resource, with no
 * helper formatting. Both outputs use the same private list, in the order resources were added.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataOperationDefinition : IFhirDataObj
    {
        private List<OperationDefinition> OperationDefinitions { get; set; }

        public FhirDataOperationDefinition()
        {
            OperationDefinitions = new List<OperationDefinition>();
        }

        /// <summary>
        /// An OperationDefinition is appended and true returned; any other resource type returns
        /// false and is not stored. The same object can be added more than once.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is OperationDefinition ns)
            {
                OperationDefinitions.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // The list's runtime type is passed so that the whole list serializes as a JSON array
            // with the given options.
            return JsonSerializer.Serialize(OperationDefinitions, OperationDefinitions.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in OperationDefinitions)
            {
                // Name, Title, Date and Publisher are copied as they are. Status, Kind and
                // Description go through ?.ToString(), so they stay null when unset, and
                // LastUpdated is null when Meta or its timestamp is missing.
                OperationDefinitionDto curDto = new OperationDefinitionDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.OperationDefinition,
                    FhirOperationDefinition = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Status = item.Status?.ToString(),
                    Kind = item.Kind?.ToString(),
                    Name = item.Name,
                    Title = item.Title,
                    Description = item.Description?.ToString(),
                    Date = item.Date,
                    Publisher = item.Publisher,
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
