/*
 * Pairs a DetectedIssue resource with status, code, severity and detail text, one patient
 * reference and a list of implicated references.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DetectedIssueDto : BaseDto
    {
        public DetectedIssue FhirDetectedIssue { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Severity { get; set; }
        public string Detail { get; set; }

        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        /// <summary>
        /// Implicated goes through the list overload, while Patient above uses the single-reference
        /// one. Both texts are rebuilt whenever they are read.
        /// </summary>
        public List<ReferenceDetailsDto>? Implicated { get; set; }
        [Display(Name = "Implicated")]
        public string ImplicatedStr { get { return ToStringHelper.ResourcesToCellString(Implicated); } }

    }

}
