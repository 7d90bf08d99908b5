/*
 * Pairs a Coverage resource with status, type and period text and three references: policy holder,
 * beneficiary and a payor list.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CoverageDto : BaseDto
    {
        public Coverage FhirCoverage { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Period { get; set; }

        /// <summary>
        /// Display names carry spaces, as in "Policy Holder", so column labels differ from the
        /// property names.
        /// </summary>
        public ReferenceDetailsDto? PolicyHolder { get; set; }
        [Display(Name = "Policy Holder")]
        public string PolicyHolderStr { get { return ToStringHelper.ResourceToCellString(PolicyHolder); } }

        public ReferenceDetailsDto? Beneficiary { get; set; }
        [Display(Name = "Beneficiary")]
        public string BeneficiaryStr { get { return ToStringHelper.ResourceToCellString(Beneficiary); } }

        /// <summary>
        /// Payor is a nullable list and goes through the list overload of the helper, unlike the
        /// two single references above.
        /// </summary>
        public List<ReferenceDetailsDto>? Payor { get; set; }
        [Display(Name = "Payor")]
        public string PayorStr { get { return ToStringHelper.ResourcesToCellString(Payor); } }

    }

}
