/*
 * Pairs a ValueSet with the string cells of its grid row.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a ValueSet.
    /// </summary>
    public class ValueSetDto : BaseDto
    {
        /// <summary>
        /// As a FHIR model type it gets no generated column and is left out of the store's JSON.
        /// </summary>
        public Hl7.Fhir.Model.ValueSet FhirValueSet { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }
    }
}
