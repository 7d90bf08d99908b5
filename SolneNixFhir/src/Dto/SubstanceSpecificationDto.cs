using System;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a substance specification. It has only text fields.
    /// </summary>
    public class SubstanceSpecificationDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SubstanceSpecification FhirSubstanceSpecification { get; set; }

		/// <summary>
		/// Codes indicating the types of substances that this specification covers (e.g. Chemical, Structurally Diverse, Protein, Nucleic Acid, Polymer, Taxonomic, Or Mineral).
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Codes indicating the status of the specification, such as the standard status of the specification, or the commercial substance status.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Codes indicating the varying domains of the specification, e.g. clinical, manufactured, pharmacokinetic, toxicological, or raw material.
		/// </summary>
		public string Domain { get; set; }

		/// <summary>
		/// Textual description of the specification.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Textual comment about the specification.
		/// </summary>
		public string Comment { get; set; }
	}
}
