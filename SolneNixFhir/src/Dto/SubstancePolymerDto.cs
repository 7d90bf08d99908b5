namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a substance polymer. Each coded value is held as text.
    /// </summary>
    public class SubstancePolymerDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SubstancePolymer FhirSubstancePolymer { get; set; }

		/// <summary>
		/// The classification of the polymer.
		/// </summary>
		public string Class { get; set; }

		/// <summary>
		/// Codes indicating the geometry of the polymer, e.g. linear, branched, cross-linked.
		/// </summary>
		public string Geometry { get; set; }

		/// <summary>
		/// Polymer geometric (meco-)structure.
		/// </summary>
		public string CopolymerConnectivity { get; set; }

		/// <summary>
		/// Indicates the positions or ranges of positions (monomer subunit position(s) in the overall structure in the direction of the polymerisation) and the associated repeat unit(s) (or the starting monomer unit(s) in the case of non-repeating oligomeric polymers) at which a structural modification may occur, and generally the type(s) of the modifications that could occur at that position or positions in the overall structure (e.g. -OH, -NH 2, phosphate, sulfate, acetylation, branching, alkylation, 1-O-methylation, esterification, etherification, cross-linking).
		/// </summary>
		public string Modification { get; set; }
	}
}
