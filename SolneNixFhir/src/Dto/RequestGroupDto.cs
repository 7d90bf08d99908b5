using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a request group. It has one linked subject.
    /// </summary>
    public class RequestGroupDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.RequestGroup FhirRequestGroup { get; set; }

		/// <summary>
		/// draft | active | on-hold | revoked | completed | entered-in-error | unknown.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// proposal | plan | directive | order | original-order | reflex-order | filler-order | instance-order | option.
		/// </summary>
		public string Intent { get; set; }

		/// <summary>
		/// routine | urgent | asap | stat.
		/// </summary>
		public string Priority { get; set; }

		/// <summary>
		/// What's being requested/ordered.
		/// </summary>
		public string Code { get; set; }

		// --- Links

		/// <summary>
		/// Who the request group is about.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// Derived from Subject on every read. Assign Subject to change what is shown here.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

	}
}
