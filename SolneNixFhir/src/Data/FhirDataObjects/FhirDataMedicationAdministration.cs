using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data Medication Administration object
/// </summary>
public class FhirDataMedicationAdministration: IFhirDataObj
{
    /// <summary>
    /// Holds every MedicationAdministration accepted by AddResource, in arrival order; repeated Ids
    /// are kept.
    /// </summary>
    private List<MedicationAdministration> MedicationAdministrations { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMedicationAdministration()
    {
        MedicationAdministrations = new List<MedicationAdministration>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // A null or any other resource type is rejected with false.
        if (resource is not MedicationAdministration medicationAdministration) return false;
        MedicationAdministrations.Add(medicationAdministration);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(MedicationAdministrations, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Category is a single CodeableConcept and uses the cell formatter. Dosage uses only its
        // Text, so when Dosage is absent or has no text the column stays null. Context is passed
        // to the reference helper as is.
        dtos.AddRange(MedicationAdministrations.Select(obj => new MedicationAdministrationDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.MedicationAdministration, FhirMedicationAdministration = obj, BaseResource = obj,
            FhirId = obj.Id, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier), LastUpdated = obj.Meta?.LastUpdated?.DateTime,
            Status = obj.Status?.ToString(), Category = ToStringHelper.CodeableConceptToCellString(obj.Category),
            Dosage = obj.Dosage?.Text, Subject = FhirResourceHelper.ReferenceDtoFromObject(obj.Subject),
            Context = FhirResourceHelper.ReferenceDtoFromObject(obj.Context)
        }));
        // Returns an empty list, never null, when nothing was added.
        return dtos;
    }
}
