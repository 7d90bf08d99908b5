using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Dto;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a patient. The linked resources are held as reference details and
    /// shown through read-only string columns beside them.
    /// </summary>
    public class PatientDto : BaseDto
    {

        /// <summary>
        /// The full standard resource kept with the flat fields, so values not copied into a column
        /// can still be read from it.
        /// </summary>
        public Hl7.Fhir.Model.Patient FhirPatient { get; set; }

		/// <summary>
		/// Whether this patient's record is in active use.
		/// </summary>
		public string Active { get; set; }

		/// <summary>
		/// Nullable, so a patient with no recorded birth date stays null and is never shown as a
		/// default date.
		/// </summary>
		public DateTime? DateOfBirth { get; set; }

		/// <summary>
		/// Null when no death date is recorded.
		/// </summary>
		public DateTime? DateOfDeath { get; set; }

		/// <summary>
		/// A name associated with the patient.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// An address for the patient.
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		/// Contact the patient.
		/// </summary>
		public string Telecom { get; set; }

		/// <summary>
		/// Female | Male | Other | Unknown.
		/// </summary>
		public string Gender { get; set; }

		/// <summary>
		/// This field contains a patient's most recent marital (civil) status.
		/// </summary>
		public string MaritalStatus { get; set; }

		/// <summary>
		/// An picture that can be used to visually identify the patient.
		/// </summary>
		public string Photo { get; set; }

		/// <summary>
		/// A contact party (e.g. guardian, partner, friend) for the patient.
		/// </summary>
		public string Contacts { get; set; }

		/// <summary>
		/// Indicates if the patient is deceased or not.
		/// </summary>
		public string Deceased { get; set; }

		// --- Links

		public List<ReferenceDetailsDto> Physician { get; set; }

		/// <summary>
		/// The cell column for the practitioner list is shown under the header "GP". The text is
		/// rebuilt on every read, so it always matches the current list.
		/// </summary>
		[Display(Name = "GP")]
		public string PhysicianStr => ToStringHelper.ResourcesToCellString(Physician);



		/// <summary>
		/// Only one managing organization is held, so it goes through the single-resource cell
		/// helper and not the list helper.
		/// </summary>
		public ReferenceDetailsDto ManagingOrganization { get; set; }

		/// <summary>
		/// Computed on every read and never stored, so it changes as soon as ManagingOrganization
		/// is reassigned.
		/// </summary>
		[Display(Name = "Managing Organization")]
		public string ManagingOrganizationStr => ToStringHelper.ResourceToCellString(ManagingOrganization);

        // --- External sources
        public List<Data.Dto.Common.DocumentDto> Documents { get; set; }

        /// <summary>
        /// Documents starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public PatientDto()
        {
            // Only Documents gets a default here. The reference lists are still null until they
            // are assigned.
            Documents = new List<Data.Dto.Common.DocumentDto>();
        }
    }
}
