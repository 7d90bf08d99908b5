using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a payment reconciliation. Every field is text, so the dates and the
    /// amount do not sort or compare as numbers.
    /// </summary>
    public class PaymentReconciliationDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these string fields.
        /// </summary>
        public Hl7.Fhir.Model.PaymentReconciliation FhirPaymentReconciliation { get; set; }

		/// <summary>
		/// The status of the resource instance. (Typical for Domain Resources) (active | cancelled | draft | entered-in-error).
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Date when the resource instance was created.
		/// </summary>
		public string Created { get; set; }

		/// <summary>
		/// The date of payment as indicated on the financial instrument.
		/// </summary>
		public string PaymentDate { get; set; }

		/// <summary>
		/// Total amount of Payment.
		/// </summary>
		public string PaymentAmount { get; set; }

		/// <summary>
		/// The outcome of the processing as performed by the processor.
		/// </summary>
		public string Outcome { get; set; }
	}
}
