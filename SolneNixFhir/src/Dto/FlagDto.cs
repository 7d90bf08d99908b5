/*
 * Holds one Hl7 FHIR Flag with its status, category, code and period as strings and three single
 * references: Subject, Encounter and Author. Each reference's Str property turns it into cell text
 * on every read through ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class FlagDto : BaseDto
    {
        public Flag FhirFlag { set; get; }
        public string Status { set; get; }
        public string Category { set; get; }
        public string Code { set; get; }
        public string Period { set; get; }
        public ReferenceDetailsDto Subject { set; get; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        /// <summary>
        /// Encounter is a single reference here, unlike the list of the same name in
        /// DocumentReferenceDto, so it goes through ResourceToCellString.
        /// </summary>
        public ReferenceDetailsDto Encounter { set; get; }

        [Display(Name = "Encounter")]
        public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);
        public ReferenceDetailsDto Author { set; get; }

        [Display(Name = "Author")]
        public string AuthorStr => ToStringHelper.ResourceToCellString(Author);
    }
}
