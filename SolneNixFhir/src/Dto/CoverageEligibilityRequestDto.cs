/*
 * Pairs a CoverageEligibilityRequest resource with status, purpose, priority and creation text and
 * three single references for patient, insurer and provider.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CoverageEligibilityRequestDto : BaseDto
    {
        public CoverageEligibilityRequest FhirCoverageEligibilityRequest { get; set; }
        public string Status { get; set; }
        public string Purpose { get; set; }
        public string Priority { get; set; }
        public string Created { get; set; }

        /// <summary>
        /// Each of the three references is nullable and has a read-only Str twin. That twin calls
        /// the single-reference overload on every read and is labelled by its Display name.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        public ReferenceDetailsDto? Insurer { get; set; }
        [Display(Name = "Insurer")]
        public string InsurerStr { get { return ToStringHelper.ResourceToCellString(Insurer); } }

        public ReferenceDetailsDto? Provider { get; set; }
        [Display(Name = "Provider")]
        public string ProviderStr { get { return ToStringHelper.ResourceToCellString(Provider); } }

    }

}
