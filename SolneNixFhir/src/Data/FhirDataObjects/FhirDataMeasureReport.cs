using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

/// <summary>
/// Fhir Data MeasureReport object
/// </summary>
public class FhirDataMeasureReport: IFhirDataObj
{
    /// <summary>
    /// Holds every MeasureReport accepted by AddResource, in arrival order; repeated Ids are not
    /// merged.
    /// </summary>
    private List<MeasureReport> MeasureReports { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public FhirDataMeasureReport()
    {
        MeasureReports = new List<MeasureReport>();
    }

    /// <summary>
    /// Add resource to the list
    /// </summary>
    /// <param name="resource">Resource to add</param>
    /// <returns>True if success added</returns>
    public bool AddResource(Resource resource)
    {
        // Null or any other resource type returns false and leaves the list unchanged.
        if (resource is not MeasureReport measureReport) return false;
        MeasureReports.Add(measureReport);
        return true;
    }

    /// <summary>
    /// Convert the list to a JSON string
    /// </summary>
    /// <param name="opts">Serialization options</param>
    /// <returns>The JSON string</returns>
    public string SerializeData(JsonSerializerOptions opts)
    {
        // Serializes the Hl7 model objects directly with System.Text.Json, so the output follows
        // the given options rather than the FHIR JSON format.
        return JsonSerializer.Serialize(MeasureReports, opts);
    }

    /// <summary>
    /// Map list to the Dto list
    /// </summary>
    public List<BaseDto> MapToDto()
    {
        var dtos = new List<BaseDto>();
        // Status and Type are enum names from ToString, or null when unset. Subject stays
        // null-tolerant because the helper receives the reference as is.
        dtos.AddRange(MeasureReports.Select(obj => new MeasureReportDto()
        {
            ID = obj.Id, FhirObjectType = FhirObjectType.MeasureReport, FhirMeasureReport = obj, BaseResource = obj,
            FhirId = obj.Id, Identifiers = ToStringHelper.IdentifierToString(obj.Identifier), LastUpdated = obj.Meta?.LastUpdated?.DateTime,
            Status = obj.Status?.ToString(), Type = obj.Type?.ToString(), Period = ToStringHelper.DataTypeObjectToString(obj.Period), 
            Subject = FhirResourceHelper.ReferenceDtoFromObject(obj.Subject)
        }));
        return dtos;
    }
}
