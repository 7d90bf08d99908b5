/*
 * Holds one Hl7 FHIR GuidanceResponse with its status and occurrence time as strings, plus Subject
 * and Encounter references. Both references are turned into cell text on each read through
 * ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class GuidanceResponseDto : BaseDto
    {
        public GuidanceResponse FhirGuidanceResponse { set; get; }
        public string Status { set; get; }
        public string OccurrenceDateTime { set; get; }
        public ReferenceDetailsDto Subject { set; get; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        public ReferenceDetailsDto Encounter { set; get; }

        /// <summary>
        /// The label shown is "Encounter", but code that looks the value up by property name must
        /// use PatienEncounterStr.
        /// </summary>
        [Display(Name = "Encounter")]
        public string PatienEncounterStr => ToStringHelper.ResourceToCellString(Encounter);
    }
}
