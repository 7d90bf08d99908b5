/*
 * Keeps the source EvidenceVariable next to its columns; unlike EvidenceDto, it has no date
 * column, and all its values are text.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for an EvidenceVariable.
    /// </summary>
    public class EvidenceVariableDto : BaseDto
    {
        public Hl7.Fhir.Model.EvidenceVariable FhirEvidenceVariable { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
    }
}
