/*
 * Pairs a TerminologyCapabilities with its grid cell text. IncompleteResources lists this type, so
 * its grid shows only part of the resource.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a TerminologyCapabilities.
    /// </summary>
    public class TerminologyCapabilitiesDto : BaseDto
    {
        /// <summary>
        /// Never a grid column; DataGridBuilder drops FHIR model types.
        /// </summary>
        public Hl7.Fhir.Model.TerminologyCapabilities FhirTerminologyCapabilities { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string Title { get; set; }
    }
}
