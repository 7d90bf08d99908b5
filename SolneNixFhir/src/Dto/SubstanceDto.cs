namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a Substance.
    /// </summary>
    public class SubstanceDto : BaseDto
    {
        public Hl7.Fhir.Model.Substance FhirSubstance { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Instance count, left empty unless there is more than one.
        /// </summary>
        public string Instances { get; set; }
        /// <summary>
        /// Ingredient count, left empty unless there is more than one.
        /// </summary>
        public string Ingredients { get; set; }
    }
}
