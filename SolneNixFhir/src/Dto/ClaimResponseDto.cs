/*
 * Pairs a ClaimResponse resource with text fields, Total among them, and the patient and insurer
 * references rendered through the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class ClaimResponseDto : BaseDto
    {
        public ClaimResponse FhirClaimResponse { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Use { get; set; }
        public string Created { get; set; }
        public string Total { get; set; }

        /// <summary>
        /// PatientStr and InsurerStr are computed on each read from these nullable references, so
        /// assigning a new reference needs no further step.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        public ReferenceDetailsDto? Insurer { get; set; }
        [Display(Name = "Insurer")]
        public string InsurerStr { get { return ToStringHelper.ResourceToCellString(Insurer); } }

    }

}
