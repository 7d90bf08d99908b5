/*
 * Holds one Hl7 FHIR ImagingStudy with its status, start, codes, modality and body site as
 * strings, plus reference details for a table view. Subject, Location and ProcedureReference are
 * single references rendered through ToStringHelper.ResourceToCellString. BasedOn is a list
 * rendered through ResourcesToCellString, and every one of them is recomputed on each read.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class ImagingStudyDto : BaseDto
    {
        public ImagingStudy FhirImagingStudy { set; get; }
        public string Status { set; get; }
        public string Started { set; get; }
        public string ProcedureCode { set; get; }
        public string ReasonCode { set; get; }
        public string Modality { set; get; }
        public string BodySite { set; get; }
        public ReferenceDetailsDto Subject { set; get; }

        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        public ReferenceDetailsDto Location { set; get; }

        [Display(Name = "Location")]
        public string LocationStr => ToStringHelper.ResourceToCellString(Location);
        /// <summary>
        /// BasedOn has no initializer in this class, so it is null until a caller assigns it, and
        /// that null is what BasedOnStr hands to the helper.
        /// </summary>
        public List<ReferenceDetailsDto> BasedOn { set; get; }

        [Display(Name = "BasedOn")]
        public string BasedOnStr => ToStringHelper.ResourcesToCellString(BasedOn);
        public ReferenceDetailsDto ProcedureReference { set; get; }

        [Display(Name = "Procedure Reference")]
        public string ProcedureReferenceStr => ToStringHelper.ResourceToCellString(ProcedureReference);
    }
}
