/*
 * Gathers CompartmentDefinition resources and returns them as a JSON array or as
 * CompartmentDefinitionDto objects. AddResource feeds the private list that SerializeData and
 * MapToDto read. In the mapping, Date goes through the string helper rather than being copied.
 * Resource keeps only the code of the first listed resource entry.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCompartmentDefinition : IFhirDataObj
{
    /// <summary>
    /// Shares its instances with the caller; nothing here copies or clears them.
    /// </summary>
    private List<CompartmentDefinition> CompartmentDefinitions { get; set; }

    public FhirDataCompartmentDefinition()
    {
        CompartmentDefinitions = new List<CompartmentDefinition>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns false for null or non-matching resources, so the list holds only compartment
        // definitions.
        if (resource is CompartmentDefinition compartmentDefinition)
        {
            CompartmentDefinitions.Add(compartmentDefinition);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CompartmentDefinitions, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var compartmentDefinitionDtos = new List<BaseDto>();
        foreach (var compartmentDefinition in CompartmentDefinitions)
        {
            // Code and Status are turned into strings with null-conditional ToString and stay null
            // when unset. Resource reads the first entry of the Resource list and converts its
            // Code. For entries [Patient, Encounter] this yields the string for Patient. An empty
            // list gives null.
            var compartmentDefinitionDto = new CompartmentDefinitionDto
            {
                ID = compartmentDefinition.Id,
                FhirObjectType = FhirObjectType.CompartmentDefinition,
                FhirCompartmentDefinition = compartmentDefinition,
                BaseResource = compartmentDefinition,
                FhirId = compartmentDefinition.Id,
                LastUpdated = compartmentDefinition.Meta?.LastUpdated?.DateTime,
                Name = compartmentDefinition.Name,
                Status = compartmentDefinition.Status?.ToString(),
                Code = compartmentDefinition.Code?.ToString(),
                Date = ToStringHelper.DataTypeObjectToString(compartmentDefinition.Date),
                Description = compartmentDefinition.Description?.ToString(),
                Resource = compartmentDefinition.Resource?.FirstOrDefault()?.Code?.ToString()
            };
            compartmentDefinitionDtos.Add(compartmentDefinitionDto);
        }

        // Returns a fresh list each call; the stored resources stay in place for further calls.
        return compartmentDefinitionDtos;
    }
}
