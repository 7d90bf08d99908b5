using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a research subject. It links the study, the individual and the
    /// consent.
    /// </summary>
    public class ResearchSubjectDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.ResearchSubject FhirResearchSubject { get; set; }

		/// <summary>
		/// candidate | eligible | follow-up | ineligible | not-registered | off-study | on-study | on-study-intervention | on-study-observation | pending-on-study | potential-candidate | screening | withdrawn.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Start and end of participation.
		/// </summary>
		public string Period { get; set; }

		// --- Links

		/// <summary>
		/// Study subject is part of.
		/// </summary>
		public ReferenceDetailsDto Study { get; set; }

		/// <summary>
		/// Single-reference cell for the study.
		/// </summary>
		[Display(Name = "Study")]
		public string StudyStr => ToStringHelper.ResourceToCellString(Study);

		/// <summary>
		/// Who is part of study.
		/// </summary>
		public ReferenceDetailsDto Individual { get; set; }

		/// <summary>
		/// Single-reference cell for the enrolled individual.
		/// </summary>
		[Display(Name = "Individual")]
		public string IndividualStr => ToStringHelper.ResourceToCellString(Individual);

		/// <summary>
		/// Agreement to participate in study.
		/// </summary>
		public ReferenceDetailsDto Consent { get; set; }

		/// <summary>
		/// Single-reference cell for the consent.
		/// </summary>
		[Display(Name = "Consent")]
		public string ConsentStr => ToStringHelper.ResourceToCellString(Consent);

	}
}
