/*
 * Pairs a DocumentManifest resource with status, type and creation text, a nullable description, a
 * single subject reference and a list of authors.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DocumentManifestDto : BaseDto
    {
        public DocumentManifest FhirDocumentManifest { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public string Created { get; set; }
        public string? Description { get; set; }

        public ReferenceDetailsDto? Subject { get; set; }
        [Display(Name = "Subject")]
        public string SubjectStr { get { return ToStringHelper.ResourceToCellString(Subject); } }

        /// <summary>
        /// Author is a list and so goes through the list overload, whereas Subject uses the
        /// single-reference one.
        /// </summary>
        public List<ReferenceDetailsDto>? Author { get; set; }
        [Display(Name = "Author")]
        public string AuthorStr { get { return ToStringHelper.ResourcesToCellString(Author); } }

    }

}
