namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a research study. It has only text fields and no linked-resource
    /// columns.
    /// </summary>
    public class ResearchStudyDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields. Values such as phase and purpose are
        /// copied out as text.
        /// </summary>
        public Hl7.Fhir.Model.ResearchStudy FhirResearchStudy { get; set; }

		/// <summary>
		/// Name for this research study (human friendly).
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// active | administratively-completed | approved | closed-to-accrual | closed-to-accrual-and-intervention | completed | disapproved | in-review | temporarily-closed-to-accrual | temporarily-closed-to-accrual-and-intervention | withdrawn.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// treatment | prevention | diagnostic | supportive-care | screening | health-services-research | basic-science | device-feasibility.
		/// </summary>
		public string PrimaryPurpose { get; set; }

		/// <summary>
		/// n-a | early-phase-1 | phase-1 | phase-1-phase-2 | phase-2 | phase-2-phase-3 | phase-3 | phase-4.
		/// </summary>
		public string Phase { get; set; }

		/// <summary>
		/// What this study is about.
		/// </summary>
		public string Description { get; set; }
	}
}
