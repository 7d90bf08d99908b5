/*
 * Collects CodeSystem resources and returns them either as one JSON array or as CodeSystemDto
 * objects. The private list filled by AddResource is the shared state read by SerializeData and
 * MapToDto.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCodeSystem : IFhirDataObj
{
    /// <summary>
    /// Only the constructor assigns this list, and AddResource only appends to it.
    /// </summary>
    private List<CodeSystem> CodeSystems { get; set; }

    public FhirDataCodeSystem()
    {
        CodeSystems = new List<CodeSystem>();
    }

    public bool AddResource(Resource resource)
    {
        // Other resource types and null return false without changing the list.
        if (resource is CodeSystem codeSystem)
        {
            CodeSystems.Add(codeSystem);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CodeSystems, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var codeSystemDtos = new List<BaseDto>();
        foreach (var codeSystem in CodeSystems)
        {
            // Name, Title, Date and Publisher are copied straight across. Description is converted
            // with a null-conditional ToString, so a missing description gives null. Status
            // becomes the enum member name, such as "Draft".
            var codeSystemDto = new CodeSystemDto
            {
                ID = codeSystem.Id,
                FhirObjectType = FhirObjectType.CodeSystem,
                FhirCodeSystem = codeSystem,
                BaseResource = codeSystem,
                FhirId = codeSystem.Id,
                Identifiers = ToStringHelper.IdentifierToString(codeSystem.Identifier),
                LastUpdated = codeSystem.Meta?.LastUpdated?.DateTime,
                Status = codeSystem.Status?.ToString(),
                Name = codeSystem.Name,
                Title = codeSystem.Title,
                Date = codeSystem.Date,
                Publisher = codeSystem.Publisher,
                Description = codeSystem.Description?.ToString()
            };
            codeSystemDtos.Add(codeSystemDto);
        }

        // An empty list comes back when no code systems were added.
        return codeSystemDtos;
    }
}
