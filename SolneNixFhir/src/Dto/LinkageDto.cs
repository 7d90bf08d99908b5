/*
 * Wraps one Hl7 FHIR Linkage with its Active flag and Type as strings. The Item list is rendered
 * through ToStringHelper.ResourcesToCellString and the single Author reference through
 * ResourceToCellString, each on every read.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class LinkageDto : BaseDto
    {
        public Linkage FhirLinkage { set; get; }
        public string Active { set; get; }
        public string Type { set; get; }
        public List<ReferenceDetailsDto> Item { set; get; }

        [Display(Name = "Item")]
        public string ItemStr => ToStringHelper.ResourcesToCellString(Item);
        public ReferenceDetailsDto Author { set; get; }

        [Display(Name = "Author")]
        public string AuthorStr => ToStringHelper.ResourceToCellString(Author);
    }
}
