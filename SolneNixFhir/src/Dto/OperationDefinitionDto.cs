/*
 * Carries an operation definition with status, name, title, kind, date, publisher and description
 * as plain text, with no computed columns.
 */
namespace SolneNix.Fhir.Dto;

public class OperationDefinitionDto : BaseDto
{
    public Hl7.Fhir.Model.OperationDefinition? FhirOperationDefinition { get; set; }

    public string? Status { get; set; }

    public string? Name { get; set; }

    public string? Title { get; set; }

    public string? Kind { get; set; }

    public string? Date { get; set; }

    public string? Publisher { get; set; }

    public string? Description { get; set; }

}
