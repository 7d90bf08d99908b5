/*
 * Pairs a DeviceUseStatement resource with status text, three nullable text fields and one subject
 * reference.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DeviceUseStatementDto : BaseDto
    {
        public DeviceUseStatement FhirDeviceUseStatement { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Timing, RecordedOn and Note are declared nullable, unlike Status, so callers may leave
        /// them null.
        /// </summary>
        public string? Timing { get; set; }
        public string? RecordedOn { get; set; }
        public string? Note { get; set; }

        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

    }

}
