/*
 * Holds a medicinal product authorization resource with its country, jurisdiction and status as
 * plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductAuthorizationDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductAuthorization? FhirMedicinalProductAuthorization { get; set; }

    public string? Country { get; set; }

    public string? Jurisdiction { get; set; }

    public string? Status { get; set; }
}
