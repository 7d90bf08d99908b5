using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a Person, with the managing organization as a single reference.
    /// </summary>
    public class PersonDto : BaseDto
    {
        public Hl7.Fhir.Model.Person FhirPerson { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Active { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// The FHIR date text as it stands in the resource.
        /// </summary>
        [Display(Name = "Birth Date")]
        public string BirthDate { get; set; }
        public ReferenceDetailsDto ManagingOrganization { get; set; }

        [Display(Name = "Managing Organization")]
        public string ManagingOrganizationStr => ToStringHelper.ResourceToCellString(ManagingOrganization);
    }
}
