/*
 * Pairs a ChargeItem resource with text fields, including Occurance and Quantity as strings, and
 * two single references rendered by the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class ChargeItemDto : BaseDto
    {
        public ChargeItem FhirChargeItem { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Occurance { get; set; }
        public string Quantity { get; set; }
        public string Reason { get; set; }

        /// <summary>
        /// Subject and Context are nullable. Their Str properties pass them unchanged to the
        /// single-reference overload each time they are read.
        /// </summary>
        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        public ReferenceDetailsDto? Context { get; set; }
        [Display(Name = "Context")]
        public string ContextStr { get { return ToStringHelper.ResourceToCellString(Context); } }
    }

}
