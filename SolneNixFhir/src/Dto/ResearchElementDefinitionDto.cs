/*
 * Pairs a ResearchElementDefinition with its grid cell text. IncompleteResources lists this type,
 * so its grid page carries the incomplete-resource message.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a ResearchElementDefinition.
    /// </summary>
    public class ResearchElementDefinitionDto : BaseDto
    {
        /// <summary>
        /// Kept on the row only; generated grid columns and the grid's JSON leave out FHIR model
        /// types.
        /// </summary>
        public Hl7.Fhir.Model.ResearchElementDefinition FhirResearchElementDefinition { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string Title { get; set; }
    }
}
