using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a payment notice. The dates and the amount are held as display
    /// strings, not as typed values.
    /// </summary>
    public class PaymentNoticeDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these string fields.
        /// </summary>
        public Hl7.Fhir.Model.PaymentNotice FhirPaymentNotice { get; set; }

		/// <summary>
		/// The status of the resource instance. (active | cancelled | draft | entered-in-error).
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// When this payment notice was created.
		/// </summary>
		public string Created { get; set; }

		/// <summary>
		/// The date when the above payment action occurred.
		/// </summary>
		public string PaymentDate { get; set; }

		/// <summary>
		/// The payment amount which reflects the amount committed to be paid for (or received) on the related claim response or other referenced resource.
		/// </summary>
		public string Amount { get; set; }

		/// <summary>
		/// A code indicating whether payment has been sent or cleared. (paid | cleared).
		/// </summary>
		public string PaymentStatus { get; set; }

		/// <summary>
		/// The party who is notified of the payment and is requested to advise of any actions to be taken.
		/// </summary>
		public ReferenceDetailsDto Recipient { get; set; }

		/// <summary>
		/// A read-only cell text that is rebuilt from Recipient on every read. Set Recipient
		/// itself, not this property.
		/// </summary>
		[Display(Name = "Recipient")]
		public string RecipientStr => ToStringHelper.ResourceToCellString(Recipient);
	}
}
