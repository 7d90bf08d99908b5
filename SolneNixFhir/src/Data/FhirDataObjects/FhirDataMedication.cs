using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data Medication object
/// </summary>
public class FhirDataMedication: IFhirDataObj
{
    /// <summary>
    /// Holds every Medication accepted by AddResource, in arrival order; duplicates are kept.
    /// </summary>
    private List<Medication> Medications { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMedication()
    {
        Medications = new List<Medication>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // A null or non-Medication resource returns false and is not stored.
        if (resource is not Medication medication) return false;
        Medications.Add(medication);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Medications, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Code and Form go through the general data-type formatter rather than the CodeableConcept
        // cell formatter. Identifiers are set after LastUpdated here, which has no effect on the
        // result.
        dtos.AddRange(Medications.Select(obj => new MedicationDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.Medication, FhirMedication = obj, BaseResource = obj,
            FhirId = obj.Id, LastUpdated = obj.Meta?.LastUpdated?.DateTime, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier),
            Code = ToStringHelper.DataTypeObjectToString(obj.Code), Status = obj.Status?.ToString(),
            Form = ToStringHelper.DataTypeObjectToString(obj.Form), Manufacturer = FhirResourceHelper.ReferenceDtoFromObject(obj.Manufacturer)
        }));
        // An empty collector gives an empty list.
        return dtos;
    }
}
