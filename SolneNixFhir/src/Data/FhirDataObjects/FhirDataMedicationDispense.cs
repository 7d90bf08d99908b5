using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data Medication Dispense object
/// </summary>
public class FhirDataMedicationDispense: IFhirDataObj
{
    /// <summary>
    /// Holds every MedicationDispense accepted by AddResource, in arrival order; duplicates are
    /// kept.
    /// </summary>
    private List<MedicationDispense> MedicationDispenses { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMedicationDispense()
    {
        MedicationDispenses = new List<MedicationDispense>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // Null or non-MedicationDispense input returns false without touching the list.
        if (resource is not MedicationDispense medicationDispense) return false;
        MedicationDispenses.Add(medicationDispense);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(MedicationDispenses, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Category and Type use the CodeableConcept cell formatter. Medication is a choice element
        // and goes through the general data-type formatter, so either a code or a reference is
        // shown.
        dtos.AddRange(MedicationDispenses.Select(obj => new MedicationDispenseDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.MedicationDispense, FhirMedicationDispense = obj, BaseResource = obj,
            FhirId = obj.Id, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier), LastUpdated = obj.Meta?.LastUpdated?.DateTime,
            Status = obj.Status?.ToString(), Category = ToStringHelper.CodeableConceptToCellString(obj.Category),
            Type = ToStringHelper.CodeableConceptToCellString(obj.Type), Medication = ToStringHelper.DataTypeObjectToString(obj.Medication),
            Subject = FhirResourceHelper.ReferenceDtoFromObject(obj.Subject), Context = FhirResourceHelper.ReferenceDtoFromObject(obj.Context)
        }));
        // An empty collector yields an empty list.
        return dtos;
    }
}
