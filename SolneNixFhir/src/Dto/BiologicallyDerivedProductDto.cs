/*
 * Holds a BiologicallyDerivedProduct resource alongside text fields for display, and turns its two
 * reference lists into text through the shared helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class BiologicallyDerivedProductDto : BaseDto
    {
        public BiologicallyDerivedProduct FhirBiologicallyDerivedProduct { get; set; }
        public string Status { get; set; }
        public string Code { get; set; }
        public string Category { get; set; }
        public string Quantity { get; set; }

        /// <summary>
        /// Request may be null. RequestStr and ParentStr hand their lists unchanged to the list
        /// overload on every read, so nothing is cached.
        /// </summary>
        public List<ReferenceDetailsDto>? Request { get; set; }
        [Display(Name = "Request")]
        public string RequestStr { get { return ToStringHelper.ResourcesToCellString(Request); } }

        public List<ReferenceDetailsDto>? Parent { get; set; }
        [Display(Name = "Parent")]
        public string ParentStr { get { return ToStringHelper.ResourcesToCellString(Parent); } }
    }

}
