using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Collects resources of one type and maps them to grid rows.
/// </summary>
public interface IFhirDataObj
{
    bool AddResource(Resource resource);
    string SerializeData(JsonSerializerOptions opts);
    List<BaseDto> MapToDto();
}
