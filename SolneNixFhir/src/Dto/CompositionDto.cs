using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a Composition, with the subject as a single reference.
    /// </summary>
    public class CompositionDto : BaseDto
    {
        public Hl7.Fhir.Model.Composition FhirComposition { get; set; }
        public string Status { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string Category { get; set; }
        public ReferenceDetailsDto Subject { get; set; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
    }
}
