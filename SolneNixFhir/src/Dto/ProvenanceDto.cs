using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a provenance entry. It holds the targets, the location, the entities
    /// and the agents as reference details, each with a cell column.
    /// </summary>
    public class ProvenanceDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Provenance FhirProvenance { get; set; }

		/// <summary>
		/// When the activity occurred.
		/// </summary>
		public string Occurred { get; set; }

		/// <summary>
		/// When the activity was recorded / updated.
		/// </summary>
		public string Recorded { get; set; }

		/// <summary>
		/// Policy or plan the activity was defined by.
		/// </summary>
		public string Policy { get; set; }

		/// <summary>
		/// Reason the activity is occurring.
		/// </summary>
		public string Reason { get; set; }

		/// <summary>
		/// Activity that occurred.
		/// </summary>
		public string Activity { get; set; }

		/// <summary>
		/// Target Reference(s) (usually version specific).
		/// </summary>
		public List<ReferenceDetailsDto> Target { get; set; }

		/// <summary>
		/// Writes every target reference into one cell. It is rebuilt on every read.
		/// </summary>
		[Display(Name = "Target")]
		public string TargetStr => ToStringHelper.ResourcesToCellString(Target);


		/// <summary>
		/// Where the activity occurred, if relevant.
		/// </summary>
		public ReferenceDetailsDto Location { get; set; }

		/// <summary>
		/// Single-reference cell for the location where the activity occurred.
		/// </summary>
		[Display(Name = "Location")]
		public string LocationStr => ToStringHelper.ResourceToCellString(Location);

		/// <summary>
		/// An entity used in this activity.
		/// </summary>
		public List<ReferenceDetailsDto> Entities { get; set; }

		/// <summary>
		/// Writes the entity references into one cell.
		/// </summary>
		[Display(Name = "Entities")]
		public string EntitiesStr => ToStringHelper.ResourcesToCellString(Entities);

		/// <summary>
		/// Actor involved.
		/// </summary>
		public List<ReferenceDetailsDto> Agents { get; set; }

		/// <summary>
		/// Writes the agent references into one cell.
		/// </summary>
		[Display(Name = "Agents")]
		public string AgentsStr => ToStringHelper.ResourcesToCellString(Agents);
	}
}
