/*
 * Holds one Hl7 FHIR ExplanationOfBenefit along with its Status, Type, Use and SubType as strings,
 * and four single references. Patient, Claim, Insurer and Provider each have a Str property,
 * labelled for display, that computes cell text on every read through
 * ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class ExplanationOfBenefitDto : BaseDto
    {
        public ExplanationOfBenefit FhirExplanationOfBenefit { set; get; }
        public string Status { set; get; }
        public string Type { set; get; }
        public string Use { set; get; }
        public string SubType { set; get; }

        /// <summary>
        /// Every reference in this class is single-valued, so none of them goes through
        /// ResourcesToCellString.
        /// </summary>
        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);

        public ReferenceDetailsDto Claim { set; get; }

        [Display(Name = "Claim")]
        public string ClaimStr => ToStringHelper.ResourceToCellString(Claim);

        public ReferenceDetailsDto Insurer { set; get; }

        [Display(Name = "Insurer")]
        public string InsurerStr => ToStringHelper.ResourceToCellString(Insurer);

        public ReferenceDetailsDto Provider { set; get; }

        [Display(Name = "Provider")]
        public string ProviderStr => ToStringHelper.ResourceToCellString(Provider);
    }
}
