/*
 * Pairs a Condition resource with ten text fields and four single references: encounter, subject,
 * recorder and asserter. Each reference has a read-only companion string that the helper builds
 * when it is read. Its Display attribute names that string after the reference.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto
{
    public class ConditionDto : BaseDto
    {
        public Condition FhirCondition { get; set; }
        public string ClinicalStatus { get; set; }
        public string VerificationStatus { get; set; }
        public string Category { get; set; }
        public string Severity { get; set; }
        public string Code { get; set; }
        public string BodySite { get; set; }
        public string Onset { get; set; }
        public string Abatement { get; set; }
        public string Stage { get; set; }
        public string Evidence { get; set; }

        public ReferenceDetailsDto? Encounter { get; set; }
        [Display(Name = "Encounter")]
        public string EncounterStr { get { return ToStringHelper.ResourceToCellString(Encounter); } }


        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        /// <summary>
        /// Recorder and Asserter are separate references. Either may be null on its own, and their
        /// text columns are computed independently.
        /// </summary>
        public ReferenceDetailsDto? Recorder { get; set; }
        [Display(Name = "Recorder")]
        public string RecorderStr { get { return ToStringHelper.ResourceToCellString(Recorder); } }

        public ReferenceDetailsDto? Asserter { get; set; }
        [Display(Name = "Asserter")]
        public string AsserterStr { get { return ToStringHelper.ResourceToCellString(Asserter); } }
    }

}
