/*
 * Stores GraphDefinition resources and renders them as a JSON array or as GraphDefinitionDto rows.
 * AddResource is the only writer of the private list and accepts nothing but GraphDefinition.
 * SerializeData and MapToDto read it in insertion order and can be called any number of times.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataGraphDefinition : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Created empty by the constructor; duplicates are kept as separate entries.
        /// </summary>
        private List<GraphDefinition> GraphDefinitions { get; set; }

        #endregion

        #region constructors

        public FhirDataGraphDefinition()
        {
            GraphDefinitions = new List<GraphDefinition>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // Null or any non-GraphDefinition resource returns false and is not stored.
            if (resource is GraphDefinition graphDefinition)
            {
                GraphDefinitions.Add(graphDefinition);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // Yields "[]" when no definitions have been added.
            return JsonSerializer.Serialize(GraphDefinitions, typeof(List<GraphDefinition>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // Unlike the other collectors here, no Identifiers value is assigned, so that DTO
            // property keeps whatever default GraphDefinitionDto gives it. Name and Publisher are
            // copied directly. Status becomes null when unset.
            foreach (var x in GraphDefinitions)
            {
                // Map FHIR object to dto
                var graphDefinitionDto = new GraphDefinitionDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.GraphDefinition,
                    FhirGraphDefinition = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Name = x.Name,
                    Status = x.Status?.ToString(),
                    Publisher = x.Publisher,
                    Description = x.Description?.ToString(),
                    Purpose = x.Purpose?.ToString(),
                    Start = x.Start?.ToString()
                };

                retval.Add(graphDefinitionDto);
            }

            // One DTO per stored definition, or an empty list.
            return retval;
        }

        #endregion
    }
}
