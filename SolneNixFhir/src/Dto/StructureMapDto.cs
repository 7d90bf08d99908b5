namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a StructureMap.
    /// </summary>
    public class StructureMapDto : BaseDto
    {
        public Hl7.Fhir.Model.StructureMap FhirStructureMap { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        public string Purpose { get; set; }
        /// <summary>
        /// Group names joined with &lt;br/&gt;.
        /// </summary>
        public string Groups { get; set; }
    }
}
