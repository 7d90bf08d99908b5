using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a supply request. It has one requester and a list of suppliers.
    /// </summary>
    public class SupplyRequestDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SupplyRequest FhirSupplyRequest { get; set; }

		/// <summary>
		/// draft | active | suspended + +.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// The kind of supply (central, non-stock, etc.).
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// routine | urgent | asap | stat.
		/// </summary>
		public string Priority { get; set; }

		/// <summary>
		/// The requested amount of the item indicated.
		/// </summary>
		public string Quantity { get; set; }

		/// <summary>
		/// When the request should be fulfilled.
		/// </summary>
		public string Occurrence { get; set; }

		// --- Links

		/// <summary>
		/// Individual making the request.
		/// </summary>
		public ReferenceDetailsDto Requester { get; set; }

		/// <summary>
		/// Single-reference cell for the requester.
		/// </summary>
		[Display(Name = "Requester")]
		public string RequesterStr => ToStringHelper.ResourceToCellString(Requester);

		/// <summary>
		/// Who is intended to fulfill the request.
		/// </summary>
		public List<ReferenceDetailsDto> Supplier { get; set; }

		/// <summary>
		/// Supplier is a list on this record, unlike on the delivery record, so the plural helper
		/// is used.
		/// </summary>
		[Display(Name = "Supplier")]
		public string SupplierStr => ToStringHelper.ResourcesToCellString(Supplier);
	}
}
