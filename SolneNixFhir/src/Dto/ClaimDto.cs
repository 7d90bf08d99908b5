/*
 * Pairs a Claim resource with status, type, use and creation text plus three party references:
 * patient, insurer and payee. Each reference is also exposed as helper-built text.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class ClaimDto : BaseDto
    {
        public Claim FhirClaim { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Use { get; set; }
        public string Created { get; set; }

        /// <summary>
        /// Every reference here is nullable and paired with a read-only Str property. The Display
        /// attribute names the column after the reference, not after the Str property.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        public ReferenceDetailsDto? Insurer { get; set; }
        [Display(Name = "Insurer")]
        public string InsurerStr { get { return ToStringHelper.ResourceToCellString(Insurer); } }

        public ReferenceDetailsDto? Payee { get; set; }
        [Display(Name = "Payee")]
        public string PayeeStr { get { return ToStringHelper.ResourceToCellString(Payee); } }

    }

}
