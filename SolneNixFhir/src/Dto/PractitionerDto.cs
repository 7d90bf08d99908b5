using System;
using System.Collections.Generic;
using SolneNix.Fhir.Data.Dto;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a practitioner. Only BirthDate is typed. Every other field is
    /// preformatted text.
    /// </summary>
    public class PractitionerDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Practitioner FhirPractitioner { get; set; }

		/// <summary>
		/// Whether this practitioner's record is in active use.
		/// </summary>
		public string Active { get; set; }

		/// <summary>
		/// The name(s) associated with the practitioner.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// A contact detail for the practitioner, e.g. a telephone number or an email address.
		/// </summary>
		public string Telecom { get; set; }

		/// <summary>
		/// Address(es) of the practitioner that may be used for contact.
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		/// Administrative Gender.
		/// </summary>
		public string Gender { get; set; }

		/// <summary>
		/// The date of birth for the practitioner.
		/// </summary>
		public DateTime? BirthDate { get; set; }

		/// <summary>
		/// A language the practitioner can use in patient communication.
		/// </summary>
		public string Communication { get; set; }

		/// <summary>
		/// Qualifications obtained by training and certification.
		/// </summary>
		public string Qualification { get; set; }

		/// <summary>
		/// Image of the person.
		/// </summary>
		public string Photo { get; set; }

		// --- External sources
		public List<Data.Dto.Common.DocumentDto> Documents { get; set; }

		/// <summary>
		/// Documents starts as an empty list, so callers can add to it without a null check.
		/// </summary>
		public PractitionerDto()
        {
			// Other lists on this record are not set up here. Documents is the only collection
			// that is set up here.
			Documents = new List<Data.Dto.Common.DocumentDto>();
        }
    }
}
