/*
 * Collects Composition resources one at a time and exposes them either as a JSON array or as
 * CompositionDto rows. AddResource is the only writer and the two output methods only read, so a
 * resource added after a call shows up on the next one.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataComposition : IFhirDataObj
{
    private List<Composition> Compositions { get; set; }

    public FhirDataComposition()
    {
        Compositions = new List<Composition>();
    }
    public bool AddResource(Resource resource)
    {
        if (resource is Composition model)
        {
            // No duplicate check is made, so a resource added twice is serialized and mapped
            // twice.
            Compositions.Add(model);
            return true;
        }
        return false;
    }
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Compositions, typeof(List<Composition>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        // LastUpdated is null when Meta or its timestamp is missing. Otherwise
        // DateTimeOffset.DateTime keeps the clock time and drops the offset, so 10:00+02:00
        // becomes 10:00. Cast turns the CompositionDto sequence into the base type the method
        // returns.
        return Compositions.Select(composition => new CompositionDto
        {
            ID = composition.Id,
            FhirObjectType = FhirObjectType.Composition,
            FhirComposition = composition,
            BaseResource = composition,
            FhirId = composition.Id,
            LastUpdated = composition.Meta?.LastUpdated?.DateTime,
            Status = composition.Status?.ToString(),
            Title = composition.Title,
            Type = ToStringHelper.DataTypeObjectToString(composition.Type),
            Category = ToStringHelper.CodeableConceptsListToCellString(composition.Category),
            Subject = FhirResourceHelper.ReferenceDtoFromObject(composition.Subject)
        }).Cast<BaseDto>().ToList();
    }
}
