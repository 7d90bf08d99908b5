/*
 * Accumulates Goal resources and turns them into a JSON array or a list of GoalDto rows.
 * AddResource is the only method that changes the private list and admits only Goal instances.
 * SerializeData and MapToDto read that list in the order of addition without modifying it.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataGoal : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Filled only by AddResource after the constructor creates it empty. There is no
        /// deduplication.
        /// </summary>
        private List<Goal> Goals { get; set; }

        #endregion

        #region constructors

        public FhirDataGoal()
        {
            Goals = new List<Goal>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // The pattern fails for null and for other resource types, giving false with no change
            // to the list.
            if (resource is Goal goal)
            {
                Goals.Add(goal);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // The result is a JSON array even for zero goals, in which case it is "[]".
            return JsonSerializer.Serialize(Goals, typeof(List<Goal>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // Goals carry LifecycleStatus rather than Status. It is mapped to null when unset.
            // Description here is a CodeableConcept, so it goes through the same single-concept
            // helper as AchievementStatus and Priority.
            foreach (var x in Goals)
            {
                // Map FHIR object to dto
                var goalDto = new GoalDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.Goal,
                    FhirGoal = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    LifecycleStatus = x.LifecycleStatus?.ToString(),
                    AchievementStatus = ToStringHelper.CodeableConceptToCellString(x.AchievementStatus),
                    Category = ToStringHelper.CodeableConceptsListToCellString(x.Category),
                    Priority = ToStringHelper.CodeableConceptToCellString(x.Priority),
                    Description = ToStringHelper.CodeableConceptToCellString(x.Description),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(x.Subject)
                };

                retval.Add(goalDto);
            }

            // Empty when no goals were added, never null.
            return retval;
        }

        #endregion
    }
}
