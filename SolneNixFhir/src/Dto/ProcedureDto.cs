using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a procedure. Coded and period values are held as text. Links are
    /// held as reference details, each paired with a computed cell column.
    /// </summary>
    public class ProcedureDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Procedure FhirProcedure { get; set; }

		/// <summary>
		/// preparation | in-progress | not-done | on-hold | stopped | completed | entered-in-error | unknown.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Reason for current status.
		/// </summary>
		public string StatusReason { get; set; }

		/// <summary>
		/// Classification of the procedure.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// Identification of the procedure.
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// Date/Period the procedure was performed.
		/// </summary>
		public string Performed { get; set; }

		/// <summary>
		/// Coded reason procedure performed.
		/// </summary>
		public string ReasonCode { get; set; }

		/// <summary>
		/// Target body sites.
		/// </summary>
		public string BodySite { get; set; }

		/// <summary>
		/// Result of procedure.
		/// </summary>
		public string Outcome { get; set; }

		/// <summary>
		/// Complication following the procedure.
		/// </summary>
		public string Complication { get; set; }

		/// <summary>
		/// Instructions for follow up.
		/// </summary>
		public string FollowUp { get; set; }

		/// <summary>
		/// Additional information about the procedure.
		/// </summary>
		public string Note { get; set; }

		// --- Links

		/// <summary>
		/// A request for this procedure.
		/// </summary>
		public List<ReferenceDetailsDto> BasedOn { get; set; }

		/// <summary>
		/// A list link goes through the plural helper, which writes the whole BasedOn list into one
		/// cell.
		/// </summary>
		[Display(Name = "BasedOn")]
		public string BasedOnStr => ToStringHelper.ResourcesToCellString(BasedOn);

		/// <summary>
		/// Part of referenced event.
		/// </summary>
		public List<ReferenceDetailsDto> PartOf { get; set; }

		/// <summary>
		/// Writes the PartOf list into one cell on every read.
		/// </summary>
		[Display(Name = "PartOf")]
		public string PartOfStr => ToStringHelper.ResourcesToCellString(PartOf);

		/// <summary>
		/// The people who performed the procedure.
		/// </summary>
		public List<ReferenceDetailsDto> Performer { get; set; }

		/// <summary>
		/// Writes the Performer list into one cell. Each read rebuilds the text from the current
		/// list.
		/// </summary>
		[Display(Name = "Performer")]
		public string PerformerStr => ToStringHelper.ResourcesToCellString(Performer);

		/// <summary>
		/// The justification that the procedure was performed.
		/// </summary>
		public List<ReferenceDetailsDto> Reason { get; set; }

		/// <summary>
		/// The references behind the reasons are shown here. The coded reasons are held apart in
		/// ReasonCode.
		/// </summary>
		[Display(Name = "Reason")]
		public string ReasonStr => ToStringHelper.ResourcesToCellString(Reason);

		/// <summary>
		/// Any report resulting from the procedure.
		/// </summary>
		public List<ReferenceDetailsDto> Report { get; set; }

		/// <summary>
		/// Writes the Report list into one cell on every read.
		/// </summary>
		[Display(Name = "Report")]
		public string ReportStr => ToStringHelper.ResourcesToCellString(Report);

		/// <summary>
		/// Who the procedure was performed on.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// A single reference, so the singular cell helper is used here.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

		/// <summary>
		/// The encounter during which procedure was performed.
		/// </summary>
		public ReferenceDetailsDto Encounter { get; set; }

		/// <summary>
		/// Single-reference cell for the encounter. It is rebuilt on every read.
		/// </summary>
		[Display(Name = "Encounter")]
		public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

		/// <summary>
		/// Asserter of the procedure.
		/// </summary>
		public ReferenceDetailsDto Asserter { get; set; }

		/// <summary>
		/// Single-reference cell for the asserter.
		/// </summary>
		[Display(Name = "Asserter")]
		public string AsserterStr => ToStringHelper.ResourceToCellString(Asserter);

		/// <summary>
		/// Where the procedure happened.
		/// </summary>
		public ReferenceDetailsDto Location { get; set; }

		/// <summary>
		/// Single-reference cell for the location.
		/// </summary>
		[Display(Name = "Location")]
		public string LocationStr => ToStringHelper.ResourceToCellString(Location);
	}
}
