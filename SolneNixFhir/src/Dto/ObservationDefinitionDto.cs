/*
 * Holds an observation definition with code, category, method and permitted data type as plain
 * text.
 */
namespace SolneNix.Fhir.Dto;

public class ObservationDefinitionDto : BaseDto
{
    public Hl7.Fhir.Model.ObservationDefinition? FhirObservationDefinition { get; set; }

    public string? Code { get; set; }

    public string? Category { get; set; }

    public string? Method { get; set; }

    public string? PermittedDataType { get; set; }
}
