/*
 * Collects EventDefinition resources for two outputs. SerializeData writes the list as JSON with
 * options chosen by the caller. MapToDto yields one DTO per resource carrying name, title, status,
 * publisher, description and date. Both read the list filled by AddResource and leave it
 * unchanged.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects EventDefinition resources and maps each to one EventDefinitionDto.
    /// </summary>
    public class FhirDataEventDefinition : IFhirDataObj
    {
        /// <summary>
        /// Holds every accepted EventDefinition in the order it was added; duplicates are not
        /// filtered.
        /// </summary>
        private List<EventDefinition> EventDefinitions { get; set; }

        public FhirDataEventDefinition()
        {
            EventDefinitions = new List<EventDefinition>();
        }

        public bool AddResource(Resource resource)
        {

            // Returns false instead of throwing so the caller can try other collectors.
            if (resource is EventDefinition obj)
            {
                EventDefinitions.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // The caller's options control naming and formatting of the output; an empty list
            // gives "[]".
            return JsonSerializer.Serialize(EventDefinitions, typeof(List<EventDefinition>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            // The loop variable has a plural name but holds one resource on each pass.
            foreach (var eventDefinitions in EventDefinitions)
            {

                // Description is turned into a string with a null-conditional call, so a missing
                // description gives null.
                var fhirDataEventDefinitionDto = new EventDefinitionDto

                {
                    ID = eventDefinitions.Id,
                    FhirObjectType = FhirObjectType.EventDefinition,
                    FhirEventDefinition = eventDefinitions,
                    BaseResource = eventDefinitions,
                    FhirId = eventDefinitions.Id,
                    Identifiers = ToStringHelper.IdentifierToString(eventDefinitions.Identifier),
                    LastUpdated = eventDefinitions.Meta?.LastUpdated?.DateTime,
                    Name = eventDefinitions.Name,
                    Title = eventDefinitions.Title,
                    Status = eventDefinitions.Status?.ToString(),
                    Publisher = eventDefinitions.Publisher,
                    Description = eventDefinitions.Description?.ToString(),
                    Date = eventDefinitions.Date


                };


                returnList.Add(fhirDataEventDefinitionDto);

            }

            // If nothing was added, the result is an empty list.
            return returnList;
        }

    }
}
