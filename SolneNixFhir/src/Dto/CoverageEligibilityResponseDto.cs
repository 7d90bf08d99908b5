/*
 * Pairs a CoverageEligibilityResponse resource with status, purpose, serviced and creation text
 * and two single references.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CoverageEligibilityResponseDto : BaseDto
    {
        public CoverageEligibilityResponse FhirCoverageEligibilityResponse { get; set; }
        public string Status { get; set; }
        public string Purpose { get; set; }

        public string Serviced { get; set; }
        public string Created { get; set; }

        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        /// <summary>
        /// Request here is a single nullable reference, not a list, so RequestStr uses the
        /// single-reference overload. Both Str properties are recomputed on each read.
        /// </summary>
        public ReferenceDetailsDto? Request { get; set; }
        [Display(Name = "Request")]
        public string RequestStr { get { return ToStringHelper.ResourceToCellString(Request); } }

    }

}
