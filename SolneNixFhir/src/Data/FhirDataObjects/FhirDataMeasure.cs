using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data Measure object
/// </summary>
public class FhirDataMeasure: IFhirDataObj
{
    /// <summary>
    /// Holds every Measure accepted by AddResource, in arrival order; duplicates are kept, since
    /// nothing checks Id.
    /// </summary>
    private List<Measure> Measures { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMeasure()
    {
        Measures = new List<Measure>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // Anything that is not a Measure, null included, is rejected with false so the caller can
        // offer it to another collector.
        if (resource is not Measure measure) return false;
        Measures.Add(measure);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Measures, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Each DTO keeps a reference to the same Measure rather than a copy, so later edits to the
        // resource show through. Id is written to both ID and FhirId.
        dtos.AddRange(Measures.Select(obj => new MeasureDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.Measure, FhirMeasure = obj, BaseResource = obj,
            FhirId = obj.Id, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier), LastUpdated = obj.Meta?.LastUpdated?.DateTime,
            Name = obj.Name, Title = obj.Title, Status = obj.Status?.ToString(), Date = obj.Date,
            Publisher = obj.Publisher
        }));
        // An empty collector yields an empty list, never null.
        return dtos;
    }
}
