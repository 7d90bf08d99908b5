using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a Group, with the managing entity as a single reference.
    /// </summary>
    public class GroupDto : BaseDto
    {
        public Hl7.Fhir.Model.Group FhirGroup { get; set; }
        public string Type { get; set; }
        public string Active { get; set; }
        public string Name { get; set; }
        public string Quantity { get; set; }
        public ReferenceDetailsDto ManagingEntity { get; set; }

        [Display(Name = "Managing Entity")]
        public string ManagingEntityStr => ToStringHelper.ResourceToCellString(ManagingEntity);
    }
}
