/*
 * Pairs a CatalogEntry resource with text fields and one referenced item, which is shown through
 * the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class CatalogEntryDto : BaseDto
    {
        public CatalogEntry FhirCatalogEntry { get; set; }
        public string Status { get; set; }
        public string Orderable { get; set; }
        public string Type { get; set; }
        public string Classification { get; set; }
        public string ValidityPeriod { get; set; }

        /// <summary>
        /// The Display name "Referenced Item" gives ReferencedItemStr a spaced label. Its value is
        /// rebuilt from this nullable reference on every read.
        /// </summary>
        public ReferenceDetailsDto? ReferencedItem { get; set; }
        [Display(Name = "Referenced Item")]
        public string ReferencedItemStr { get { return ToStringHelper.ResourceToCellString(ReferencedItem); } }

    }

}
