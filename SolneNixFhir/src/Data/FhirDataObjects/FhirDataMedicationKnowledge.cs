using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data MedicationKnowledge object
/// </summary>
public class FhirDataMedicationKnowledge: IFhirDataObj
{
    /// <summary>
    /// Holds every MedicationKnowledge accepted by AddResource, in arrival order; duplicates are
    /// kept.
    /// </summary>
    private List<MedicationKnowledge> MedicationKnowledges { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMedicationKnowledge()
    {
        MedicationKnowledges = new List<MedicationKnowledge>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // Null or other resource types return false.
        if (resource is not MedicationKnowledge medicationKnowledge) return false;
        MedicationKnowledges.Add(medicationKnowledge);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(MedicationKnowledges, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Only ingredients whose Item is a ResourceReference are listed, and CodeableConcept items
        // are dropped. For example, three ingredients with one reference give one entry.
        // Ingredient is read without a null check, so this relies on the SDK list being non-null.
        // No Identifiers are mapped for this type.
        dtos.AddRange(MedicationKnowledges.Select(obj => new MedicationKnowledgeDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.MedicationKnowledge, FhirMedicationKnowledge = obj, BaseResource = obj,
            FhirId = obj.Id, LastUpdated = obj.Meta?.LastUpdated?.DateTime, Status = obj.Status?.ToString(),
            Amount = ToStringHelper.DataTypeObjectToString(obj.Amount), Code = ToStringHelper.DataTypeObjectToString(obj.Code),
            Manufacturer = FhirResourceHelper.ReferenceDtoFromObject(obj.Manufacturer), Ingredients = FhirResourceHelper.ReferencesDtoFromObjectList(obj.Ingredient.Where(a => a.Item is ResourceReference).Select(b => b.Item as ResourceReference).Where(a => a != null).ToList())
        }));
        // Returns an empty list when no resources were added.
        return dtos;
    }
}
