using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a schedule. The actors are held as a list of references.
    /// </summary>
    public class ScheduleDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Schedule FhirSchedule { get; set; }

		/// <summary>
		/// Whether this schedule is in active use.
		/// </summary>
		public string Active { get; set; }

		/// <summary>
		/// High-level category.
		/// </summary>
		public string ServiceCategory { get; set; }

		/// <summary>
		/// Specific service.
		/// </summary>
		public string ServiceType { get; set; }

		/// <summary>
		/// Type of specialty needed.
		/// </summary>
		public string Specialty { get; set; }

		/// <summary>
		/// Period of time covered by schedule.
		/// </summary>
		public string PlanningHorizon { get; set; }

		/// <summary>
		/// Comments on availability.
		/// </summary>
		public string Comment { get; set; }

		//--- Links

		/// <summary>
		/// Resource(s) that availability information is being provided for.
		/// </summary>
		public List<ReferenceDetailsDto> Actor { get; set; }

		/// <summary>
		/// Writes all actor references into one cell. Actor is not set up by any constructor, so it
		/// stays null until it is assigned.
		/// </summary>
		[Display(Name = "Actor")]
		public string ActorStr => ToStringHelper.ResourcesToCellString(Actor);
	}
}
