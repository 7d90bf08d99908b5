/*
 * Pairs a RiskEvidenceSynthesis with the text of its grid cells, one string per column.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a RiskEvidenceSynthesis.
    /// </summary>
    public class RiskEvidenceSynthesisDto : BaseDto
    {
        /// <summary>
        /// Not a grid column: DataGridBuilder skips FHIR model types when it generates columns and
        /// writes JSON.
        /// </summary>
        public Hl7.Fhir.Model.RiskEvidenceSynthesis FhirRiskEvidenceSynthesis { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string Publisher { get; set; }
        public string Title { get; set; }
    }
}
