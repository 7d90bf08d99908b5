/*
 * Pairs a ClinicalImpression resource with status, code, description and investigation text and
 * with the subject and encounter references.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class ClinicalImpressionDto : BaseDto
    {
        public ClinicalImpression FhirClinicalImpression { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Investigation { get; set; }

        /// <summary>
        /// Each Str property calls the single-reference overload of the helper when read. The
        /// Display names Subject and Encounter label those text columns.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        public ReferenceDetailsDto? Encounter { get; set; }
        [Display(Name = "Encounter")]
        public string EncounterStr { get { return ToStringHelper.ResourceToCellString(Encounter); } }

    }
}
