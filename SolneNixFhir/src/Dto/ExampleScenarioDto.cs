/*
 * Carries the full ExampleScenario with its columns; it shows the name and version but no title or
 * description, all held as text.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for an ExampleScenario.
    /// </summary>
    public class ExampleScenarioDto : BaseDto
    {
        public Hl7.Fhir.Model.ExampleScenario FhirExampleScenario { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Status { get; set; }
        public string Date { get; set; }
        public string Publisher { get; set; }
    }
}
