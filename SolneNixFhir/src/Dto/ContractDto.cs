/*
 * Pairs a Contract resource with status, version and applies text and with a subject list rendered
 * by the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto
{

    public class ContractDto : BaseDto
    {
        public Contract FhirContract { get; set; }
        public string Status { get; set; }
        public string Version { get; set; }
        public string Applies { get; set; }

        /// <summary>
        /// Subject is a list here, so SubjectStr uses the list overload.
        /// </summary>
        public List<ReferenceDetailsDto>? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourcesToCellString(Subject); } }
    }

}
