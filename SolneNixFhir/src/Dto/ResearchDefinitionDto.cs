/*
 * Pairs a ResearchDefinition with the text of its grid cells, one string per column.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a ResearchDefinition.
    /// </summary>
    public class ResearchDefinitionDto : BaseDto
    {
        /// <summary>
        /// A FHIR model type, so DataGridBuilder makes no generated column of it and drops it from
        /// the store's JSON.
        /// </summary>
        public Hl7.Fhir.Model.ResearchDefinition FhirResearchDefinition { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string Title { get; set; }
    }
}
