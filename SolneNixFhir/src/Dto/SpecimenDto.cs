using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a specimen. It has one subject link and a list of request links.
    /// </summary>
    public class SpecimenDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Specimen FhirSpecimen { get; set; }

		/// <summary>
		/// available | unavailable | unsatisfactory | entered-in-error.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Kind of material that forms the specimen.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Direct container of specimen (tube/slide, etc.).
		/// </summary>
		public string Container { get; set; }

		// --- Links

		/// <summary>
		/// Where the specimen came from. This may be from patient(s), from a location (e.g., the source of an environmental sample), or a sampling of a substance or a device.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// Single-reference cell for the subject.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

		/// <summary>
		/// Why the specimen was collected.
		/// </summary>
		public List<ReferenceDetailsDto> Request { get; set; }

		/// <summary>
		/// Writes the request references into one cell on every read.
		/// </summary>
		[Display(Name = "Request")]
		public string RequestStr => ToStringHelper.ResourcesToCellString(Request);

	}
}
