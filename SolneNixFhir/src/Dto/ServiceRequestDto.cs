using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a service request.
    /// </summary>
    public class ServiceRequestDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.ServiceRequest FhirServiceRequest { get; set; }

		/// <summary>
		/// draft | active | on-hold | revoked | completed | entered-in-error | unknown.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// proposal | plan | directive | order +.
		/// </summary>
		public string Intent { get; set; }

		/// <summary>
		/// Classification of service.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// When service should occur.
		/// </summary>
		public string Occurrence { get; set; }

		/// <summary>
		/// What is being requested/ordered.
		/// </summary>
		public string Code { get; set; }

		// --- Links

		/// <summary>
		/// Requested performer.
		/// </summary>
		public List<ReferenceDetailsDto> Performer { get; set; }

		/// <summary>
		/// Writes the requested performer list into one cell on every read.
		/// </summary>
		[Display(Name = "Performer")]
		public string PerformerStr => ToStringHelper.ResourcesToCellString(Performer);

		/// <summary>
		/// Individual or Entity the service is ordered for.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// Single-reference cell for the subject the service is ordered for.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

	}
}
