/*
 * Collects FHIR DocumentReference resources and turns them into JSON or into DTOs that also list
 * the linked documents. AddResource accepts only DocumentReference instances and returns false for
 * anything else. MapToDto builds one DTO per stored reference. It then walks that reference's
 * content entries, attaches a child document record for each one that carries a URL, and finally
 * renders those records into a single Attachments text.
 */
namespace SolneNix.Fhir.Data.FhirDataObjects;

using SolneNix.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

public class FhirDataDocumentReference : IFhirDataObj
{
    #region Props

    private List<DocumentReference> DocumentReferences { get; set; }

    #endregion

    #region Constructors

    public FhirDataDocumentReference()
    {
        DocumentReferences = new List<DocumentReference>();
    }

    #endregion

    #region IFhirDataObjImplementation

    public bool AddResource(Resource resource)
    {
        if (resource is not DocumentReference documentReference) return false;
        DocumentReferences.Add(documentReference);
        return true;

    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Uses the declared list type, so an empty collection gives an empty JSON array.
        return JsonSerializer.Serialize(DocumentReferences,typeof(List<DocumentReference>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> results = new();
        foreach (DocumentReference documentReference in DocumentReferences)
        {
            // Patient, Encounter and RelatedEvent fall back to null when the reference has no
            // Context. RelatesTo is projected to its target references, and MasterIdentifier to
            // its bare Value.
            DocumentReferenceDto documentReferenceDto = new()
            {
                ID = documentReference.Id,
                LastUpdated = documentReference.Meta?.LastUpdated?.DateTime,
                FhirObjectType = FhirObjectType.DocumentReference,
                FhirDocumentReference = documentReference,
                BaseResource = documentReference,
                FhirId = documentReference.Id,
                Identifiers = ToStringHelper.IdentifierToString(documentReference.Identifier),
                MasterIdentifier = documentReference.MasterIdentifier?.Value,
                Status = documentReference.Status?.ToString(),
                DocStatus = documentReference.DocStatus?.ToString(),
                Type = ToStringHelper.DataTypeObjectToString(documentReference.Type),
                Category = ToStringHelper.CodeableConceptsListToCellString(documentReference.Category),
                CreatedDate = documentReference.Date?.DateTime,
                Description = documentReference.Description?.ToString(),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(documentReference.Subject),
                Author =
                    FhirResourceHelper.ReferencesDtoFromObjectList(documentReference.Author),
                Authenticator = FhirResourceHelper.ReferenceDtoFromObject(documentReference.Authenticator),
                Custodian = FhirResourceHelper.ReferenceDtoFromObject(documentReference.Custodian),
                RelatesTo =
                    FhirResourceHelper.ReferencesDtoFromObjectList(documentReference.RelatesTo
                        .Select(a => a.Target).ToList()),
                Patient =
                    FhirResourceHelper.ReferenceDtoFromObject(documentReference.Context?.SourcePatientInfo),
                Encounter =
                    FhirResourceHelper.ReferencesDtoFromObjectList(documentReference.Context?.Encounter),
                RelatedEvent =
                    FhirResourceHelper.ReferencesDtoFromObjectList(documentReference.Context?.Related),

            };

            // Each content entry becomes a child record whose ParentId is the DTO's ID, which is
            // the resource Id, so each record can be traced back to this reference.
            foreach (DocumentReference.ContentComponent contentComponent in documentReference.Content)
            {
                DocumentDto documentDto = new()
                {
                    ParentId = documentReferenceDto.ID,
                    Url = contentComponent.Attachment?.Url,
                    ContentType = contentComponent.Attachment?.ContentType
                };
                // Only entries whose attachment has a non-empty URL are kept. With three content
                // entries where one attachment has no URL, or no attachment at all, Documents
                // gains two records.
                if (!string.IsNullOrEmpty(documentDto.Url))
                {
                    documentReferenceDto.Documents.Add(documentDto);
                }
            }

            // Must run after the loop, because it builds the Attachments text from the Documents
            // collected there.
            documentReferenceDto.Attachments = ToStringHelper.AttachementsListToCellString(documentReferenceDto.Documents);

            results.Add(documentReferenceDto);
        }

        return results;
    }

    #endregion
}
