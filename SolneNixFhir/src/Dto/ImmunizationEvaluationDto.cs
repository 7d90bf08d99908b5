/*
 * Wraps one Hl7 FHIR ImmunizationEvaluation with its status, date, target disease and dose status
 * as strings. It also holds Patient and ImmunizationEvent references, each rendered on every read
 * through ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class ImmunizationEvaluationDto : BaseDto
    {
        public ImmunizationEvaluation FhirImmunizationEvaluation { set; get; }
        public string Status { set; get; }
        public string Date { set; get; }
        public string TargetDisease { set; get; }
        public string DoseStatus { set; get; }

        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
        public ReferenceDetailsDto ImmunizationEvent { set; get; }

        [Display(Name = "ImmunizationEvent")]
        public string ImmunizationEventStr => ToStringHelper.ResourceToCellString(ImmunizationEvent);
    }
}
