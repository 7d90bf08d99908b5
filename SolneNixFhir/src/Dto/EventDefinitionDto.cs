/*
 * Carries the full EventDefinition with its display columns; publisher, description and date are
 * plain strings, so the row needs no formatting when shown.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for an EventDefinition.
    /// </summary>
    public class EventDefinitionDto : BaseDto
    {
        public Hl7.Fhir.Model.EventDefinition FhirEventDefinition { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        public string Date { get; set; }
    }
}
