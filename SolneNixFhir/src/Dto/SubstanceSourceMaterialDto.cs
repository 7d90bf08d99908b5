namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a substance source material. It has only text fields.
    /// </summary>
    public class SubstanceSourceMaterialDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SubstanceSourceMaterial FhirSubstanceSourceMaterial { get; set; }
        
		/// <summary>
		/// General high level classification of the source material specific to the origin of the material.
		/// </summary>
		public string SourceMaterialClass { get; set; }

		/// <summary>
		/// The type of the source material shall be specified based on a controlled vocabulary. For vaccines, this subclause refers to the class of infectious agent.
		/// </summary>
		public string SourceMaterialType { get; set; }

		/// <summary>
		/// Stage of processing the source material is in.
		/// </summary>
		public string SourceMaterialState { get; set; }

		/// <summary>
		/// The biological or taxonomic source(s) from which the substance originates.
		/// </summary>
		public string OrganismName { get; set; }
	}
}
