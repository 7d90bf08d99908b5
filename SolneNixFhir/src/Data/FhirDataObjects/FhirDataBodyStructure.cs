/*
 * Gathers BodyStructure resources into a private list. It turns them into either a JSON array or
 * one BodyStructureDto per resource, in the order they were added. Only AddResource changes the
 * list; the other two methods read it.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataBodyStructure : IFhirDataObj
{
    private List<Hl7.Fhir.Model.BodyStructure> BodyStructures { get; set; }


    public FhirDataBodyStructure()
    {
        BodyStructures = new List<Hl7.Fhir.Model.BodyStructure>();
    }

    public bool AddResource(Resource resource)
    {
        // Input that is not a BodyStructure returns false, so the caller knows it was not kept.
        if (resource is not Hl7.Fhir.Model.BodyStructure item)
            return false;

        BodyStructures.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(BodyStructures, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        BodyStructureDto? tempObj;
        foreach (var fd in BodyStructures)
        {
            // Morphology and Location are single concepts wrapped in one-element lists, while
            // LocationQualifier is already a list. Active yields null rather than a string when
            // the flag is absent.
            tempObj = new BodyStructureDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.BodyStructure,
                FhirBodyStructure = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Active = fd.Active?.ToString(),
                Morphology = new List<CodeableConcept> { fd.Morphology }.CodeableConceptsListToCellString(),
                Location = new List<CodeableConcept> { fd.Location }.CodeableConceptsListToCellString(),
                LocationQualifier = fd.LocationQualifier.CodeableConceptsListToCellString(),
                Patient = fd.Patient.ReferenceDtoFromObject(),
            };
            // The DTO holds the same resource object in both FhirBodyStructure and BaseResource.
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
