using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a supply delivery. It has one supplier and a list of receivers.
    /// </summary>
    public class SupplyDeliveryDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SupplyDelivery FhirSupplyDelivery { get; set; }

		/// <summary>
		/// in-progress | completed | abandoned | entered-in-error.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Category of dispense event.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Medication, Substance, or Device supplied.
		/// </summary>
		public string SuppliedItem { get; set; }

		/// <summary>
		/// When event occurred.
		/// </summary>
		public string Occurrence { get; set; }

		// --- Links

		/// <summary>
		/// Dispenser.
		/// </summary>
		public ReferenceDetailsDto Supplier { get; set; }

		/// <summary>
		/// Supplier is a single reference here, so the singular cell helper is used.
		/// </summary>
		[Display(Name = "Supplier")]
		public string SupplierStr => ToStringHelper.ResourceToCellString(Supplier);

		/// <summary>
		/// Destination of delivery.
		/// </summary>
		public List<ReferenceDetailsDto> Receiver { get; set; }

		/// <summary>
		/// Receiver is a list, so the plural helper writes every destination into one cell.
		/// </summary>
		[Display(Name = "Receiver")]
		public string ReceiverStr => ToStringHelper.ResourcesToCellString(Receiver);

	}
}
