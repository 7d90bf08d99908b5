/*
 * Pairs a SearchParameter with the string cells of its grid row.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a SearchParameter.
    /// </summary>
    public class SearchParameterDto : BaseDto
    {
        /// <summary>
        /// Skipped by generated grid columns and by the store's JSON, being a FHIR model type.
        /// </summary>
        public Hl7.Fhir.Model.SearchParameter FhirSearchParameter { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Purpose { get; set; }
        public string Type { get; set; }
        public string Target { get; set; }
        public string Base { get; set; }
        /// <summary>
        /// With no Display name, a generated column's caption is the property name itself, here
        /// "Expression".
        /// </summary>
        public string Expression { get; set; }
    }
}
