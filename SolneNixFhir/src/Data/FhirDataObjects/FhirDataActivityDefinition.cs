/*
 * Collects FHIR ActivityDefinition resources and exposes them either as one JSON array or as
 * ActivityDefinitionDto objects. Resources come in through AddResource, which keeps only
 * ActivityDefinition instances in the private list. SerializeData and MapToDto then read that same
 * list, so their output covers everything added before they are called.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataActivityDefinition : IFhirDataObj

    {
        /// <summary>
        /// Private storage filled only through AddResource; with nothing added, SerializeData
        /// returns [] and MapToDto returns an empty list.
        /// </summary>
        List<ActivityDefinition> ActivityDefinitions { get; set; }

        public FhirDataActivityDefinition()
        {
            ActivityDefinitions = new List<ActivityDefinition>();
        }

        public bool AddResource(Resource resource)
        {
            // Null or any other resource type fails the pattern, so it is left out and reported
            // with false.
            if (resource is ActivityDefinition activityDefinition)
            {
                ActivityDefinitions.Add(activityDefinition);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes with the declared List<ActivityDefinition> type, so naming, casing and
            // converters all come from the caller's opts.
            return System.Text.Json.JsonSerializer.Serialize(ActivityDefinitions, typeof(List<ActivityDefinition>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var activityDefinitionDtoList = new List<BaseDto>();

            foreach (var activityDefinition in ActivityDefinitions)
            {
                // Description and Purpose pass through ?.ToString(), so a missing value stays null
                // rather than becoming text; Code is flattened by
                // ToStringHelper.DataTypeObjectToString, and Date is copied unchanged.
                ActivityDefinitionDto tempDto = new ActivityDefinitionDto
                {
                    ID = activityDefinition.Id,
                    FhirObjectType = FhirObjectType.ActivityDefinition,
                    FhirActivityDefinition = activityDefinition,
                    BaseResource = activityDefinition,
                    FhirId = activityDefinition.Id,
                    Identifiers = ToStringHelper.IdentifierToString(activityDefinition.Identifier),

                    LastUpdated = activityDefinition?.Meta?.LastUpdated?.DateTime,
                    Status = activityDefinition.Status?.ToString(),
                    Name = activityDefinition.Name,
                    Description = activityDefinition.Description?.ToString(),
                    Date = activityDefinition.Date,
                    Purpose = activityDefinition.Purpose?.ToString(),
                    Code = ToStringHelper.DataTypeObjectToString(activityDefinition.Code)
                };
                activityDefinitionDtoList.Add(tempDto);
            }

            return activityDefinitionDtoList;
        }
    }
}
