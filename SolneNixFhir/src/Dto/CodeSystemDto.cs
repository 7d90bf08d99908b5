/*
 * Carries the source CodeSystem with its text columns; status, date and publisher are plain
 * strings, as read for display, not typed values.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a CodeSystem.
    /// </summary>
    public class CodeSystemDto : BaseDto
    {
        public Hl7.Fhir.Model.CodeSystem FhirCodeSystem { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
    }
}
