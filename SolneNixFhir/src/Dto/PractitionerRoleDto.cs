using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a practitioner role. The practitioner and the organization are
    /// linked by single references, each with its own cell column.
    /// </summary>
    public class PractitionerRoleDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.PractitionerRole FhirPractitionerRole { get; set; }

		/// <summary>
		/// Whether this practitioner role record is in active use.
		/// </summary>
		public string Active { get; set; }

		/// <summary>
		/// Roles which this practitioner may perform.
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Specific specialty of the practitioner.
		/// </summary>
		public string Specialty { get; set; }

		/// <summary>
		/// The period during which the practitioner is authorized to perform in these role(s).
		/// </summary>
		public string Period { get; set; }

		/// <summary>
		/// Practitioner that is able to provide the defined services for the organization.
		/// </summary>
		public ReferenceDetailsDto Practitioner { get; set; }

		/// <summary>
		/// Derived from Practitioner on every read. It has no setter and holds no state of its own.
		/// </summary>
		[Display(Name = "Practitioner")]
		public string PractitionerStr => ToStringHelper.ResourceToCellString(Practitioner);

		/// <summary>
		/// Organization where the roles are available.
		/// </summary>
		public ReferenceDetailsDto Organization { get; set; }

		/// <summary>
		/// Derived from Organization on every read, in the same way.
		/// </summary>
		[Display(Name = "Organization")]
		public string OrganizationStr => ToStringHelper.ResourceToCellString(Organization);

	}
}
