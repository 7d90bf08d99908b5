/*
 * Holds one Hl7 FHIR DocumentReference next to copies of its fields as plain strings and reference
 * details, for showing in a table. Each property ending in Str is rebuilt from its source property
 * on every read: single references go through ToStringHelper.ResourceToCellString and lists go
 * through ResourcesToCellString. A Display attribute gives each one its column label. The
 * constructor sets Documents to an empty list, while the other lists in this class have no
 * initializer and stay null until assigned.
 */
using SolneNix.Fhir.Data.Dto.Common;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class DocumentReferenceDto : BaseDto
    {
        /// <summary>
        /// The model object is kept alongside the flattened fields, and nothing in this class keeps
        /// the two in step. Changing one leaves the other as it was.
        /// </summary>
        public DocumentReference FhirDocumentReference { set; get; }
        public string MasterIdentifier { set; get; }
        public string Status { set; get; }
        public string DocStatus { set; get; }
        public string DocType { set; get; }
        public string Type { set; get; }
        public string Category { set; get; }
        public DateTime? CreatedDate { set; get; }
        /// <summary>
        /// Uses DateTime.ToString(), so the text follows the current culture. A null CreatedDate
        /// gives an empty string rather than null.
        /// </summary>
        [Display(Name = "Created Date")]
        public string CreatedDateStr => CreatedDate?.ToString() ?? string.Empty;
        public string Description { set; get; }
        public string Attachments { set; get; }
        public ReferenceDetailsDto Patient { set; get; }
        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
        /// <summary>
        /// This list and the other reference lists below are passed to the helper as they stand
        /// each time their Str property is read, so later edits to a list show up in the next read.
        /// </summary>
        public List<ReferenceDetailsDto> Encounter { set; get; }

        [Display(Name = "Encounter")]
        public string EncounterStr => ToStringHelper.ResourcesToCellString(Encounter);
        public List<ReferenceDetailsDto> RelatedEvent { set; get; }

        [Display(Name = "RelatedEvent")]
        public string RelatedEventStr => ToStringHelper.ResourcesToCellString(RelatedEvent);
        public List<ReferenceDetailsDto> RelatesTo { set; get; }

        [Display(Name = "RelatesTo")]
        public string RelatesToStr => ToStringHelper.ResourcesToCellString(RelatesTo);
        public List<ReferenceDetailsDto> Author { set; get; }

        [Display(Name = "Author")]
        public string AuthorStr => ToStringHelper.ResourcesToCellString(Author);
        public ReferenceDetailsDto Subject { set; get; }
        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        public ReferenceDetailsDto Authenticator { set; get; }
        [Display(Name = "Authenticator")]
        public string AuthenticatorStr => ToStringHelper.ResourceToCellString(Authenticator);
        public ReferenceDetailsDto Custodian { set; get; }
        [Display(Name = "Custodian")]
        public string CustodianStr => ToStringHelper.ResourceToCellString(Custodian);

        /// <summary>
        /// This is the only collection that this class creates itself.
        /// </summary>
        public List<DocumentDto> Documents { set; get; }

        public DocumentReferenceDto() : base()
        {
            // Starting with an empty list lets callers Add to Documents straight after
            // construction without a null check.
            Documents = new List<DocumentDto>();
        }
    }
}
