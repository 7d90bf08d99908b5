/*
 * Pairs a CommunicationRequest resource with text fields, Payload among them, and one subject
 * reference rendered by the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CommunicationRequestDto : BaseDto
    {
        public CommunicationRequest FhirCommunicationRequest { get; set; }
        public string Status { get; set; }
        public string Category { get; set; }
        public string Medium { get; set; }
        public string Payload { get; set; }

        /// <summary>
        /// SubjectStr has no backing field, so reading it recomputes the text from Subject.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }
    }

}
