using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a RelatedPerson, with the patient as a single reference.
    /// </summary>
    public class RelatedPersonDto : BaseDto
    {
        public Hl7.Fhir.Model.RelatedPerson FhirRelatedPerson { get; set; }
        public string Active { get; set; }
        public string Relationship { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// The first phone number only.
        /// </summary>
        public string Phone { get; set; }
        public ReferenceDetailsDto Patient { get; set; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
    }
}
