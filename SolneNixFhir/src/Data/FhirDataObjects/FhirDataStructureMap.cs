/*
 * Accumulates FHIR StructureMap resources and turns them into JSON or StructureMapDto rows.
 * AddResource filters by type and appends. MapToDto copies scalar fields in the initializer and
 * then separately flattens the map's group names into one display string.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataStructureMap : IFhirDataObj
{
    /// <summary>
    /// Shared, insertion-ordered store of accepted maps, created empty.
    /// </summary>
    private List<StructureMap> StructureMaps { get; set; }

    public FhirDataStructureMap()
    {
        StructureMaps = new List<StructureMap>();
    }

    public bool AddResource(Resource resource)
    {
        // Null or non-StructureMap input returns false without changing the list.
        if (resource is not StructureMap structureMap) return false;
        
        StructureMaps.Add(structureMap);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(StructureMaps, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        foreach (var entry in StructureMaps)
        {
            var dtoToAdd = new StructureMapDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.StructureMap,
                FhirStructureMap = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(entry.Identifier),
                Status = entry.Status?.ToString(),
                Name = entry.Name,
                Title = entry.Title,
                Publisher = entry.Publisher,
                Description = entry.Description?.ToString(),
                Purpose =  entry.Purpose?.ToString()
            };

            // Selects each group's name; a group without a name contributes null.
            var groups = entry.Group?.Select(a => a.Name?.ToString());
            // When Group is null, Groups is left unset; an empty Group list still joins to an
            // empty string.
            if (groups != null)
            {
                // Names are joined with an HTML line break, so groups A and B give "A<br/>B". A
                // null name joins as empty text, so A and an unnamed group give "A<br/>".
                dtoToAdd.Groups = string.Join("<br/>", groups);
            }
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
