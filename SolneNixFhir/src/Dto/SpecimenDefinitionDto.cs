using SolneNix.Fhir.Data.Helpers;
using ToStringHelper = SolneNix.Fhir.Data.Helpers.ToStringHelper;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a specimen definition. It has only text fields and no link columns.
    /// </summary>
    public class SpecimenDefinitionDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields.
        /// </summary>
        public Hl7.Fhir.Model.SpecimenDefinition FhirSpecimenDefinition { get; set; }

		/// <summary>
		/// Kind of material to collect.
		/// </summary>
		public string TypeCollected { get; set; }

		/// <summary>
		/// Patient preparation for collection.
		/// </summary>
		public string PatientPreparation { get; set; }

		/// <summary>
		/// Time aspect for collection.
		/// </summary>
		public string TimeAspect { get; set; }

		/// <summary>
		/// Specimen collection procedure. 
		/// </summary>
		public string Collection { get; set; }

	}
}
