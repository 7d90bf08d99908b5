namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a substance protein. The subunit count is held as text, not as a
    /// number.
    /// </summary>
    public class SubstanceProteinDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SubstanceProtein FhirSubstanceProtein { get; set; }

		/// <summary>
		/// The type of subunit structure.
		/// </summary>
		public string SequenceType { get; set; }

		/// <summary>
		/// The number of linear sequences of amino acids linked through peptide bonds. The number of subunits constituting a multi-subunit protein accordingly equels the number of linear sequences of amino acids linked through peptide bonds. For example, the FDAB-Domain Deficient Factor VIII Advate, made by Baxter International, consisted of three species of multimers. The naturally occurring Factor VIII is also present as three forms. In FDA SRS, this is described in the Substance Protein: NumberOfSubunits = 8; and also as NumberOfSubunits=6 + NumberOfSubunits =2; and as NumberOfSubunits=4 + NumberOfSubunits =4.
		/// </summary>
		public string NumberOfSubUnits { get; set; }

		/// <summary>
		/// The disulphide bond between two cysteine residues either on the same subunit or on different subunits and the structural residues that they are attached, whether they form intrachains or interchains. Disulphide bonds are one of the post-translational modifications (PTMS) of proteins, wherein the bonds are formed between the thiol groups of cysteine residues in close proximity during protein folding.
		/// </summary>
		public string DisulfideLinkage { get; set; }
	}
}
