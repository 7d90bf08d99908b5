/*
 * Carries a message definition resource with name, title, status, date, publisher and description
 * as plain text, with no computed columns.
 */
namespace SolneNix.Fhir.Dto;

public class MessageDefinitionDto : BaseDto
{
    public Hl7.Fhir.Model.MessageDefinition? FhirMessageDefinition { get; set; }

    public string? Name { get; set; }

    public string? Title { get; set; }

    public string? Status { get; set; }

    public string? Date { get; set; }

    public string? Publisher { get; set; }

    public string? Description { get; set; }
}
