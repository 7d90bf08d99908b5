namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a CompartmentDefinition.
    /// </summary>
    public class CompartmentDefinitionDto : BaseDto
    {
        public Hl7.Fhir.Model.CompartmentDefinition FhirCompartmentDefinition { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Code of the first resource entry only.
        /// </summary>
        public string Resource { get; set; }
    }
}
