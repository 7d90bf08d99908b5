/*
 * Pairs a measure report resource with text fields for status, type and period. Its subject
 * reference is shown in the SubjectStr column, which ToStringHelper formats each time the property
 * is read.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MeasureReportDto : BaseDto
{
    public Hl7.Fhir.Model.MeasureReport? FhirMeasureReport { get; set; }

    public string? Status { get; set; }

    public string? Type { get; set; }

    public string? Period { get; set; }

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);
}
