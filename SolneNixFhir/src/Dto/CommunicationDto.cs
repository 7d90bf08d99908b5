/*
 * Pairs a Communication resource with status, category, medium, sent and received text and one
 * subject reference.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CommunicationDto : BaseDto
    {
        public Communication FhirCommunication { get; set; }
        public string Status { get; set; }
        public string Category { get; set; }
        public string Medium { get; set; }
        public string Sent { get; set; }
        public string Received { get; set; }

        /// <summary>
        /// SubjectStr is derived from this nullable reference every time it is read and carries the
        /// label Subject.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }
    }

}
