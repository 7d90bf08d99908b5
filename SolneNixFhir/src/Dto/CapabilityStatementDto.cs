/*
 * Keeps the source CapabilityStatement with the text shown for it; the version and date are held
 * as strings rather than typed values.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a CapabilityStatement.
    /// </summary>
    public class CapabilityStatementDto : BaseDto
    {
        public Hl7.Fhir.Model.CapabilityStatement FhirCapabilityStatement { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public string Date { get; set; }
    }
}
