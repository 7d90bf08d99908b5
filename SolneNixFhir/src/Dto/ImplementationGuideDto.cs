using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for an ImplementationGuide.
    /// </summary>
    public class ImplementationGuideDto : BaseDto
    {
        public Hl7.Fhir.Model.ImplementationGuide FhirImplementationGuide { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Links to the guides this one depends on, joined with &lt;br/&gt;.
        /// </summary>
        [Display(Name = "Depends On")]
        public string DependsOn { get; set; }
    }
}
