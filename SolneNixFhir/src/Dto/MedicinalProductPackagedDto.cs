/*
 * Holds a packaged medicinal product with its description and legal status of supply as text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductPackagedDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductPackaged? FhirMedicinalProductPackaged { get; set; }

    public string? Description { get; set; }

    public string? LegalStatusOfSupply { get; set; }
}
