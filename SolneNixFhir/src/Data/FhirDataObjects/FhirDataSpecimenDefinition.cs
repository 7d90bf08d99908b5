/*
 * Holds FHIR SpecimenDefinition resources and renders them either as JSON or as
 * SpecimenDefinitionDto rows. Resources enter through AddResource, which accepts only
 * SpecimenDefinitions. The two output methods then share that accumulated list, in insertion order
 * and without deduplication.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataSpecimenDefinition : IFhirDataObj
{
    /// <summary>
    /// Private store read by both SerializeData and MapToDto; it begins empty.
    /// </summary>
    private List<SpecimenDefinition> SpecimenDefinitions { get; set; }

    public FhirDataSpecimenDefinition()
    {
        SpecimenDefinitions = new List<SpecimenDefinition>();
    }

    public bool AddResource(Resource resource)
    {
        // Anything that is not a SpecimenDefinition, including null, is refused with false.
        if (resource is not SpecimenDefinition specimenDefinition) return false;
        
        SpecimenDefinitions.Add(specimenDefinition);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(SpecimenDefinitions, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // Produces one DTO per stored definition; an empty store maps to an empty list.
        foreach (var entry in SpecimenDefinitions)
        {
            // Identifier is a single value here, so it is wrapped in a one-item list for the
            // shared identifier formatter. TypeCollected uses the single-concept formatter, the
            // two lists use the list formatter, and TimeAspect is copied as is.
            var dtoToAdd = new SpecimenDefinitionDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.SpecimenDefinition,
                FhirSpecimenDefinition = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                Identifiers = ToStringHelper.IdentifierToString(new List<Identifier> { entry.Identifier }),
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                TypeCollected = ToStringHelper.CodeableConceptToCellString(entry.TypeCollected),
                PatientPreparation = ToStringHelper.CodeableConceptsListToCellString(entry.PatientPreparation),
                TimeAspect = entry.TimeAspect,
                Collection = ToStringHelper.CodeableConceptsListToCellString(entry.Collection)
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
