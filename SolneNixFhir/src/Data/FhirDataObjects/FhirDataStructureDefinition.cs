/*
 * Collects FHIR StructureDefinition resources and emits them as JSON or as StructureDefinitionDto
 * rows. AddResource keeps only StructureDefinitions and tells the caller whether the resource was
 * taken. SerializeData and MapToDto both read the resulting list and leave it intact.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataStructureDefinition : IFhirDataObj
{
    /// <summary>
    /// Accepted definitions in insertion order; the constructor creates the list so it is never
    /// null.
    /// </summary>
    private List<StructureDefinition> StructureDefinitions { get; set; }

    public FhirDataStructureDefinition()
    {
        StructureDefinitions = new List<StructureDefinition>();
    }

    public bool AddResource(Resource resource)
    {
        // A null or different resource type returns false and is ignored.
        if (resource is not StructureDefinition structureDefinition) return false;
        
        StructureDefinitions.Add(structureDefinition);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(StructureDefinitions, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // Maps each stored definition to exactly one DTO; with nothing added the result is empty.
        foreach (var entry in StructureDefinitions)
        {
            // Name, Title, Publisher and Type are copied directly. Description and Purpose are
            // converted with ToString and stay null when absent.
            var dtoToAdd = new StructureDefinitionDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.StructureDefinition,
                FhirStructureDefinition = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(entry.Identifier),
                Name = entry.Name,
                Title = entry.Title,
                Publisher = entry.Publisher,
                Description = entry.Description?.ToString(),
                Purpose =  entry.Purpose?.ToString(),
                Type =  entry.Type
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
