namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for substance reference information. It holds only the comment.
    /// </summary>
    public class SubstanceReferenceInformationDto : BaseDto
    {
        /// <summary>
        /// The full standard resource. It is the source for any value other than Comment.
        /// </summary>
        public Hl7.Fhir.Model.SubstanceReferenceInformation FhirSubstanceReferenceInformation { get; set; }

		/// <summary>
		/// Textual comment about the related substance's supporting information.
		/// </summary>
		public string Comment { get; set; }
	}
}
