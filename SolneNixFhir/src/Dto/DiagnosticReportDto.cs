/*
 * Pairs a DiagnosticReport resource with text fields and several references. Subject is a single
 * reference, while performer, interpreter, media, specimen, result and study are lists. Each
 * reference has a read-only text twin that the helper builds on every read, and Results counts the
 * result list.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DiagnosticReportDto : BaseDto
    {
        public DiagnosticReport FhirDiagnosticReport { get; set; }
        public string Status { get; set; }
        public string Category { get; set; }
        public string Code { get; set; }
        public string Effective { get; set; }
        /// <summary>
        /// MediaComment, Conclusion and ConclusionCode are declared nullable, so callers may leave
        /// them null.
        /// </summary>
        public string? MediaComment { get; set; }
        public string? Conclusion { get; set; }
        public string? ConclusionCode { get; set; }

        /// <summary>
        /// Each list-valued reference goes through the list overload of the helper, while Subject
        /// further down uses the single-reference one.
        /// </summary>
        public List<ReferenceDetailsDto>? Performer { get; set; }
        [Display(Name = "Performer")]
        public string PerformerStr { get { return ToStringHelper.ResourcesToCellString(Performer); } }

        public List<ReferenceDetailsDto>? Interpreter { get; set; }
        [Display(Name = "Interpreter")]
        public string InterpreterStr { get { return ToStringHelper.ResourcesToCellString(Interpreter); } }

        public List<ReferenceDetailsDto>? Media { get; set; }
        [Display(Name = "Media")]
        public string MediaStr { get { return ToStringHelper.ResourcesToCellString(Media); } }

        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        public List<ReferenceDetailsDto>? Specimen { get; set; }
        [Display(Name = "Specimen")]
        public string SpecimenStr { get { return ToStringHelper.ResourcesToCellString(Specimen); } }

        /// <summary>
        /// Gives the number of entries in Result, read live on each access. A null list gives 0, an
        /// empty list also gives 0, and a list with three entries gives 3. Unlike the Str
        /// properties, it has no Display attribute.
        /// </summary>
        public int Results
        {
            get
            {
                if (Result == null)
                {
                    return 0;
                }
                return Result.Count;
            }
        }

        public List<ReferenceDetailsDto>? Result { get; set; }
        [Display(Name = "Result")]
        public string ResultStr { get { return ToStringHelper.ResourcesToCellString(Result); } }

        public List<ReferenceDetailsDto>? Study { get; set; }
        [Display(Name = "Study")]
        public string StudyStr { get { return ToStringHelper.ResourcesToCellString(Study); } }


    }

}
