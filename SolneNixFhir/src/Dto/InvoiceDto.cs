/*
 * Holds one Hl7 FHIR Invoice with its status, type, date and net and gross totals as strings. Its
 * Subject and Account references are rendered on each read through
 * ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class InvoiceDto : BaseDto
    {
        public Invoice FhirInvoice { set; get; }
        public string Status { set; get; }
        public string Type { set; get; }
        public string Date { set; get; }
        /// <summary>
        /// The totals are strings, so sums or comparisons need the numbers from FhirInvoice, not
        /// from these fields.
        /// </summary>
        public string TotalNet { set; get; }
        public string TotalGross { set; get; }

        public ReferenceDetailsDto Subject { set; get; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        public ReferenceDetailsDto Account { set; get; }

        [Display(Name = "Account")]
        public string AccountStr => ToStringHelper.ResourceToCellString(Account);
    }
}
