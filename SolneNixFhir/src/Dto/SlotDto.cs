using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a slot. Start and End are text, so they do not sort or compare as
    /// times.
    /// </summary>
    public class SlotDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Slot FhirSlot { get; set; }

		/// <summary>
		/// A broad categorization of the service that is to be provided.
		/// </summary>
		public string ServiceCategory { get; set; }

		/// <summary>
		/// The type of appointments that can be booked into this slot (ideally this would be an identifiable service - which is at a location, rather than the location itself). If provided then this overrides the value provided on the availability resource.
		/// </summary>
		public string ServiceType { get; set; }

		/// <summary>
		/// The specialty of a practitioner that would be required to perform the service requested in this appointment.
		/// </summary>
		public string Specialty { get; set; }

		/// <summary>
		/// The style of appointment or patient that may be booked in the slot (not service type).
		/// </summary>
		public string AppointmentType { get; set; }

		/// <summary>
		/// busy | free | busy-unavailable | busy-tentative | entered-in-error.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Date/Time that the slot is to begin.
		/// </summary>
		public string Start { get; set; }

		/// <summary>
		/// Date/Time that the slot is to conclude.
		/// </summary>
		public string End { get; set; }

		/// <summary>
		/// Comments on the slot to describe any extended information. Such as custom constraints on the slot.
		/// </summary>
		public string Comment { get; set; }

		// --- Links

		/// <summary>
		/// The schedule resource that this slot defines an interval of status information.
		/// </summary>
		public ReferenceDetailsDto Schedule { get; set; }

		/// <summary>
		/// Single-reference cell for the owning schedule, rebuilt on every read.
		/// </summary>
		[Display(Name = "Schedule")]
		public string ScheduleStr => ToStringHelper.ResourceToCellString(Schedule);

	}
}
