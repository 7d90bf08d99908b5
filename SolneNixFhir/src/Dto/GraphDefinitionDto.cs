/*
 * Keeps the source GraphDefinition with its columns; Start holds, as text, the resource type at
 * which the graph begins.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a GraphDefinition.
    /// </summary>
    public class GraphDefinitionDto : BaseDto
    {
        public Hl7.Fhir.Model.GraphDefinition FhirGraphDefinition { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        public string Purpose { get; set; }
        public string Start { get; set; }
    }
}
