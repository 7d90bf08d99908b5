/*
 * Pairs a DeviceRequest resource with status, intent, priority and Occurence text and with the
 * subject and encounter references.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DeviceRequestDto : BaseDto
    {
        public DeviceRequest FhirDeviceRequest { get; set; }
        public string Status { get; set; }
        public string Intent { get; set; }
        public string Priority { get; set; }
        public string Occurence { get; set; }

        /// <summary>
        /// Both references are nullable single values. Each is shown again as text by a read-only
        /// property that is recomputed on every read.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        public ReferenceDetailsDto? Encounter { get; set; }
        [Display(Name = "Encounter")]
        public string EncounterStr { get { return ToStringHelper.ResourceToCellString(Encounter); } }

    }
}
