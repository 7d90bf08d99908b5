/*
 * Carries a measure resource beside its name, title, status, date and publisher as plain text,
 * with no computed columns.
 */
namespace SolneNix.Fhir.Dto;

public class MeasureDto : BaseDto
{
    public Hl7.Fhir.Model.Measure? FhirMeasure { get; set; }

    public string? Name { get; set; }

    public string? Title { get; set; }

    public string? Status { get; set; }

    public string? Date { get; set; }

    public string? Publisher { get; set; }
}
