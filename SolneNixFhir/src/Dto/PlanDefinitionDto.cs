using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a PlanDefinition. Subject is set only when the resource's subject is a reference.
    /// </summary>
    public class PlanDefinitionDto : BaseDto
    {
        public Hl7.Fhir.Model.PlanDefinition FhirPlanDefinition { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Purpose { get; set; }
        public ReferenceDetailsDto Subject { get; set; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
    }
}
