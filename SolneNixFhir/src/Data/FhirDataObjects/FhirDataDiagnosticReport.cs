/*
 * Collects FHIR DiagnosticReport resources and turns them into JSON or into flat DTOs whose text
 * fields suit table cells. Resources enter only through AddResource, which accepts
 * DiagnosticReport instances and rejects any other type with false. MapToDto makes one DTO per
 * stored report, in the order they were added, filling text columns through ToStringHelper and
 * reference columns through FhirResourceHelper.
 */
namespace SolneNix.Fhir.Data.FhirDataObjects;

using SolneNix.Fhir.Dto;

public class FhirDataDiagnosticReport : IFhirDataObj
{
    #region Props

    private List<DiagnosticReport> DiagnosticReports { get; set; }
    #endregion

    #region Constructors

    public FhirDataDiagnosticReport()
    {
        DiagnosticReports = new List<DiagnosticReport>();
    }

    #endregion

    #region IFhirDataObjImplementation

    public bool AddResource(Resource resource)
    {
        if (resource is not DiagnosticReport diagnosticReport) return false;
        DiagnosticReports.Add(diagnosticReport);
        return true;

    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Serializes against the declared list type, so an empty collection gives an empty JSON
        // array.
        return JsonSerializer.Serialize(DiagnosticReports,typeof(List<DiagnosticReport>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> results = new();
        foreach (DiagnosticReport diagnosticReport in DiagnosticReports)
        {
            // LastUpdated stays null when the report has no Meta or no LastUpdated timestamp.
            // Media is read twice, once for each entry's comment text and once for its link. When
            // Media is null, the ?. cuts off the whole Select(...).ToList() chain, so null rather
            // than an empty list reaches both helpers. An entry without a comment adds a null
            // element, so three media items with one comment yield a three-item list holding two
            // nulls.
            DiagnosticReportDto diagnosticReportDto = new()
            {
                ID = diagnosticReport.Id,
                LastUpdated = diagnosticReport.Meta?.LastUpdated?.DateTime,
                FhirObjectType = FhirObjectType.DiagnosticReport,
                BaseResource = diagnosticReport,
                FhirId = diagnosticReport.Id,
                Identifiers = ToStringHelper.IdentifierToString(diagnosticReport.Identifier),
                FhirDiagnosticReport = diagnosticReport,
                Status = diagnosticReport.Status?.ToString(),
                Effective = ToStringHelper.DataTypeObjectToString(diagnosticReport.Effective),
                MediaComment = ToStringHelper.ListToCellString(diagnosticReport.Media?.Select(a=>a.Comment?.ToString()).ToList()),
                Conclusion = diagnosticReport.Conclusion,
                ConclusionCode = ToStringHelper.CodeableConceptsListToCellString(diagnosticReport.ConclusionCode),
                Category = ToStringHelper.CodeableConceptsListToCellString(diagnosticReport.Category),
                Code = ToStringHelper.DataTypeObjectToString(diagnosticReport.Code),
                Performer =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.Performer),
                Specimen =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.Specimen),
                Result =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.Result),
                Study =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.ImagingStudy),
                Media =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.Media?.Select(a=>a.Link).ToList()),
                Interpreter =
                    FhirResourceHelper.ReferencesDtoFromObjectList(diagnosticReport.ResultsInterpreter),
                Subject =
                    FhirResourceHelper.ReferenceDtoFromObject(diagnosticReport.Subject)
            };
            results.Add(diagnosticReportDto);
        }

        return results;
    }

    #endregion
}
