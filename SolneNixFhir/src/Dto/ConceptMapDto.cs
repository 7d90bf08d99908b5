/*
 * Carries the source ConceptMap with its text columns; it keeps both the purpose and the
 * description, and has no date column.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a ConceptMap.
    /// </summary>
    public class ConceptMapDto : BaseDto
    {
        public Hl7.Fhir.Model.ConceptMap FhirConceptMap { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Purpose { get; set; }
        public string Description { get; set; }
    }
}
