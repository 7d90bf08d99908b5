/*
 * Pairs a TestScript with the string cells of its grid row.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a TestScript.
    /// </summary>
    public class TestScriptDto : BaseDto
    {
        /// <summary>
        /// Dropped from generated columns and from the grid's JSON as a FHIR model type.
        /// </summary>
        public Hl7.Fhir.Model.TestScript FhirTestScript { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Date { get; set; }
        public string Publisher { get; set; }
    }
}
