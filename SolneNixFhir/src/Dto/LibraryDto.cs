using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a Library, with the subject as a single reference.
    /// </summary>
    public class LibraryDto : BaseDto
    {
        public Hl7.Fhir.Model.Library FhirLibrary { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Already an HTML link.
        /// </summary>
        public string Url { get; set; }
        public string Publisher { get; set; }
        public string Type { get; set; }
        public ReferenceDetailsDto Subject { get; set; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
    }
}
