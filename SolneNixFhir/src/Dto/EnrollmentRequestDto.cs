/*
 * Holds one Hl7 FHIR EnrollmentRequest with its status and creation time as strings, plus four
 * single references: Insurer, Provider, Candidate and Coverage. Each reference has a Str twin that
 * turns it into cell text on every read through ToStringHelper.ResourceToCellString, labelled by a
 * Display attribute.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class EnrollmentRequestDto : BaseDto
    {
        public EnrollmentRequest FhirEnrollmentRequest { set; get; }
        public string Status { set; get; }
        /// <summary>
        /// Created is a string, not a DateTime, so it can't be sorted or compared as a date here.
        /// </summary>
        public string Created { set; get; }

        public ReferenceDetailsDto Insurer { set; get; }

        [Display(Name = "Insurer")]
        public string InsurerStr => ToStringHelper.ResourceToCellString(Insurer);

        public ReferenceDetailsDto Provider { set; get; }

        [Display(Name = "Provider")]
        public string ProviderStr => ToStringHelper.ResourceToCellString(Provider);
        public ReferenceDetailsDto Candidate { set; get; }

        [Display(Name = "Candidate")]
        public string CandidateStr => ToStringHelper.ResourceToCellString(Candidate);
        public ReferenceDetailsDto Coverage { set; get; }

        [Display(Name = "Coverage")]
        public string CoverageStr => ToStringHelper.ResourceToCellString(Coverage);
    }
}
