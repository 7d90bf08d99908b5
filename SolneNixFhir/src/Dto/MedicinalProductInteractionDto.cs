/*
 * Holds a medicinal product interaction resource with description, type, effect and incidence as
 * plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductInteractionDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductInteraction? FhirMedicinalProductInteraction { get; set; }

    public string? Description { get; set; }

    public string? Type { get; set; }

    public string? Effect { get; set; }

    public string? Incidence { get; set; }
}
