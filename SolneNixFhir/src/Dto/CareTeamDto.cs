/*
 * Pairs a CareTeam resource with text fields and two single references, subject and encounter,
 * which the helper turns into text.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CareTeamDto : BaseDto
    {
        public CareTeam FhirCareTeam { get; set; }
        public string Status { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Period { get; set; }

        /// <summary>
        /// SubjectStr and EncounterStr have no setter. Each read calls the single-reference
        /// overload again, so they follow any change to these properties.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        public ReferenceDetailsDto? Encounter { get; set; }
        [Display(Name = "Encounter")]
        public string EncounterStr { get { return ToStringHelper.ResourceToCellString(Encounter); } }

    }

}
