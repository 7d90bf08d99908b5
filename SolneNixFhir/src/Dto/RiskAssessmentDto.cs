using System;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a risk assessment. The occurrence is held as text, not as a date.
    /// </summary>
    public class RiskAssessmentDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.RiskAssessment FhirRiskAssessment { get; set; }

		/// <summary>
		/// registered | preliminary | final | amended +.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Evaluation mechanism.
		/// </summary>
		public string Method { get; set; }

		/// <summary>
		/// Type of assessment.
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// When was assessment made?.
		/// </summary>
		public string Occurrence { get; set; }

		// --- Links

		/// <summary>
		/// Who/what does assessment apply to?.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// Single-reference cell for the subject, rebuilt on every read.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

		/// <summary>
		/// Where was assessment performed?.
		/// </summary>
		public ReferenceDetailsDto Encounter { get; set; }

		/// <summary>
		/// Single-reference cell for the encounter, rebuilt on every read.
		/// </summary>
		[Display(Name = "Encounter")]
		public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

	}
}
