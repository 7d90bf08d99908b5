namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a questionnaire definition. It has no reference links, only text
    /// fields and a question count.
    /// </summary>
    public class QuestionnaireDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.Questionnaire FhirQuestionnaire { get; set; }

		/// <summary>
		/// An absolute URI that is used to identify this questionnaire when it is referenced in a specification, model, design or an instance.
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Name for this questionnaire (computer friendly).
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Name for this questionnaire (human friendly).
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// draft | active | retired | unknown.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Resource that can be subject of QuestionnaireResponse.
		/// </summary>
		public string SubjectType { get; set; }

		/// <summary>
		/// Name of the publisher (organization or individual).
		/// </summary>
		public string Publisher { get; set; }

		/// <summary>
		/// Contact details for the publisher.
		/// </summary>
		public string Contact { get; set; }

		/// <summary>
		/// Natural language description of the questionnaire.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Why this questionnaire is defined.
		/// </summary>
		public string Purpose { get; set; }

		/// <summary>
		/// Concept that represents the overall questionnaire.
		/// </summary>
		public string Code { get; set; }

		// --- Various Cont

		public int? Questions { get; set; }
		/// <summary>
		/// Questions is a nullable number and QuestionsText is a string, and the two are set on
		/// their own. Nothing here keeps the count and the text in line with each other.
		/// </summary>
		public string QuestionsText { get; set; }
	}
}
