using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data Media object
/// </summary>
public class FhirDataMedia: IFhirDataObj
{
    /// <summary>
    /// Holds every Media accepted by AddResource, in arrival order; duplicates are kept.
    /// </summary>
    private List<Media> Medias { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMedia()
    {
        Medias = new List<Media>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // A null or non-Media resource is refused with false so the caller can try another
        // collector.
        if (resource is not Media media) return false;
        Medias.Add(media);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Medias, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Type goes through the cell-string helper because it is a single CodeableConcept.
        // Subject, Encounter and Operator each become a separate reference DTO, and the Media
        // object itself is shared, not copied.
        dtos.AddRange(Medias.Select(obj => new MediaDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.Media, FhirMedia = obj, BaseResource = obj,
            FhirId = obj.Id, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier), LastUpdated = obj.Meta?.LastUpdated?.DateTime,
            Status = obj.Status?.ToString(), Type = ToStringHelper.CodeableConceptToCellString(obj.Type),
            Created = ToStringHelper.DataTypeObjectToString(obj.Created), Subject = FhirResourceHelper.ReferenceDtoFromObject(obj.Subject),
            Encounter = FhirResourceHelper.ReferenceDtoFromObject(obj.Encounter), Operator = FhirResourceHelper.ReferenceDtoFromObject(obj.Operator)
        }));
        // With no Media added this returns an empty list.
        return dtos;
    }
}
