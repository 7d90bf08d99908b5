/*
 * Carries a BodyStructure resource with its text fields and one patient reference, which the
 * helper renders as text.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class BodyStructureDto : BaseDto
    {
        public BodyStructure FhirBodyStructure { get; set; }
        public string Active { get; set; }
        public string Morphology { get; set; }
        public string Location { get; set; }
        public string LocationQualifier { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// PatientStr is recomputed from this nullable reference on each read, and its Display
        /// attribute labels it Patient.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }
    }

}
