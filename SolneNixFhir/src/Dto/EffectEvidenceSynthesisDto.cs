/*
 * Keeps the source EffectEvidenceSynthesis alongside its columns; the version and date are stored
 * as text for the grid rather than as typed values.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for an EffectEvidenceSynthesis.
    /// </summary>
    public class EffectEvidenceSynthesisDto : BaseDto
    {
        public Hl7.Fhir.Model.EffectEvidenceSynthesis FhirEffectEvidenceSynthesis { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Date { get; set; }
    }
}
