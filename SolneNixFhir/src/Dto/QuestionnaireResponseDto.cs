using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a questionnaire response. It holds the answer count, the question
    /// text and the linked resources as cell columns.
    /// </summary>
    public class QuestionnaireResponseDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.QuestionnaireResponse FhirQuestionnaireResponse { get; set; }

		/// <summary>
		/// in-progress | completed | amended | entered-in-error | stopped.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Form being answered.
		/// </summary>
		public string Questionnaire { get; set; }

		/// <summary>
		/// How many questions have been answered.
		/// </summary>
		public int? Count { get; set; }

		/// <summary>
		/// Questions and answers.
		/// </summary>
		public string Questions { get; set; }

		// --- Links

		/// <summary>
		/// Request fulfilled by this QuestionnaireResponse.
		/// </summary>
		public List<ReferenceDetailsDto> BasedOn { get; set; }

		/// <summary>
		/// Writes the BasedOn references into one cell on every read.
		/// </summary>
		[Display(Name = "BasedOn")]
		public string BasedOnStr => ToStringHelper.ResourcesToCellString(BasedOn);

		/// <summary>
		/// Part of this action.
		/// </summary>
		public List<ReferenceDetailsDto> PartOf { get; set; }

		/// <summary>
		/// Writes the PartOf references into one cell on every read.
		/// </summary>
		[Display(Name = "PartOf")]
		public string PartOfStr => ToStringHelper.ResourcesToCellString(PartOf);

		/// <summary>
		/// The subject of the questionnaire response.
		/// </summary>
		public ReferenceDetailsDto Subject { get; set; }

		/// <summary>
		/// Single-reference cell for the subject.
		/// </summary>
		[Display(Name = "Subject")]
		public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

		/// <summary>
		/// Encounter created as part of.
		/// </summary>
		public ReferenceDetailsDto Encounter { get; set; }

		/// <summary>
		/// Single-reference cell for the encounter.
		/// </summary>
		[Display(Name = "Encounter")]
		public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

		/// <summary>
		/// Person who received and recorded the answers.
		/// </summary>
		public ReferenceDetailsDto Author { get; set; }

		/// <summary>
		/// Single-reference cell for the author who recorded the answers.
		/// </summary>
		[Display(Name = "Author")]
		public string AuthorStr => ToStringHelper.ResourceToCellString(Author);

		/// <summary>
		/// The person who answered the questions.
		/// </summary>
		public ReferenceDetailsDto Source { get; set; }

		/// <summary>
		/// Single-reference cell for the person who gave the answers.
		/// </summary>
		[Display(Name = "Source")]
		public string SourceStr => ToStringHelper.ResourceToCellString(Source);
	}
}
