/*
 * Pairs a StructureDefinition with the string cells of its grid row; unlike most of these rows it
 * has no Status.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a StructureDefinition.
    /// </summary>
    public class StructureDefinitionDto : BaseDto
    {
        /// <summary>
        /// Left out of generated columns and of the grid's JSON as a FHIR model type.
        /// </summary>
        public Hl7.Fhir.Model.StructureDefinition FhirStructureDefinition { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        public string Purpose { get; set; }
        public string Type { get; set; }
    }
}
