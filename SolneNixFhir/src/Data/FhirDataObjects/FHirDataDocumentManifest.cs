/*
 * Collects FHIR DocumentManifest resources in a private list and hands them out either as JSON
 * text or as a list of DTOs. AddResource is the only way in: it keeps the resource only when it is
 * a DocumentManifest, and for any other type it returns false and leaves the list untouched.
 * SerializeData and MapToDto both read the list as it stands when called, so items added later
 * appear only in later calls.
 */
namespace SolneNix.Fhir.Data.FhirDataObjects;

using SolneNix.Fhir.Dto;

public class FhirDataDocumentManifest : IFhirDataObj
{
    #region Props

    private List<DocumentManifest> DocumentManifests { get; set; }

    #endregion

    #region Constructors

    public FhirDataDocumentManifest()
    {
        DocumentManifests = new List<DocumentManifest>();
    }

    #endregion

    #region IFhirDataObjImplementation

    public bool AddResource(Resource resource)
    {
        if (resource is not DocumentManifest documentManifest) return false;
        DocumentManifests.Add(documentManifest);
        return true;

    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // The declared list type is passed explicitly, and with nothing added the result is an
        // empty JSON array.
        return JsonSerializer.Serialize(DocumentManifests,typeof(List<DocumentManifest>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> results = new();
        foreach (DocumentManifest documentManifest in DocumentManifests)
        {
            // FhirDocumentManifest and BaseResource both get the same resource object, and ID and
            // FhirId both take its Id; Status and LastUpdated stay null when the manifest lacks
            // them.
            DocumentManifestDto documentManifestDto = new()
            {
                ID = documentManifest.Id,
                LastUpdated = documentManifest.Meta?.LastUpdated?.DateTime,
                FhirObjectType = FhirObjectType.DocumentManifest,
                FhirDocumentManifest = documentManifest,
                BaseResource = documentManifest,
                FhirId = documentManifest.Id,
                Identifiers = ToStringHelper.IdentifierToString(documentManifest.Identifier),
                Status = documentManifest.Status?.ToString(),
                Type = ToStringHelper.DataTypeObjectToString(documentManifest.Type),
                Created = documentManifest.Created,
                Description = documentManifest.Description,
                Subject = FhirResourceHelper.ReferenceDtoFromObject(documentManifest.Subject),
                Author = FhirResourceHelper.ReferencesDtoFromObjectList(documentManifest.Author)

            };
            results.Add(documentManifestDto);
        }

        return results;
    }

    #endregion
}
