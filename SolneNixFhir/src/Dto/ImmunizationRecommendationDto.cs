/*
 * Holds one Hl7 FHIR ImmunizationRecommendation with its date, target disease, vaccine codes and
 * forecast status as strings. Its Patient and Authority references each have a Str twin computed
 * on every read by ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class ImmunizationRecommendationDto : BaseDto
    {
        public ImmunizationRecommendation FhirImmunizationRecommendation { set; get; }
        public string Date { set; get; }
        public string TargetDisease { set; get; }
        public string VaccineCodes { set; get; }
        public string ForecastStatus { set; get; }

        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
        public ReferenceDetailsDto Authority { set; get; }

        [Display(Name = "Authority")]
        public string AuthorityStr => ToStringHelper.ResourceToCellString(Authority);
    }
}
