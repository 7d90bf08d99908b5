/*
 * Holds an operation outcome with severity, code, details, diagnostic, location and count as text;
 * Count is a string, not a number.
 */
namespace SolneNix.Fhir.Dto;

public class OperationOutcomeDto : BaseDto
{
    public Hl7.Fhir.Model.OperationOutcome? FhirOperationOutcome { get; set; }

    public string? Severity { get; set; }

    public string? Code { get; set; }

    public string? Details { get; set; }

    public string? Diagnostic { get; set; }

    public string? Location { get; set; }

    public string? Count { get; set; }
}
