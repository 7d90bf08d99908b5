/*
 * Wraps one Hl7 FHIR Goal with its lifecycle status, achievement status, category, priority and
 * description as strings. The Subject reference is rendered on every read by
 * ToStringHelper.ResourceToCellString through SubjectStr.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class GoalDto : BaseDto
    {
        public Goal FhirGoal { set; get; }
        public string LifecycleStatus { set; get; }
        public string AchievementStatus { set; get; }
        public string Category { set; get; }
        public string Priority { set; get; }
        public string Description { set; get; }
        public ReferenceDetailsDto Subject { set; get; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
    }
}
