/*
 * Holds a manufactured medicinal product with dose form, unit of presentation and quantity as
 * plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductManufacturedDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductManufactured? FhirMedicinalProductManufactured { get; set; }

    public string? ManufacturedDoseForm { get; set; }

    public string? UnitOfPresentation { get; set; }

    public string? Quantity { get; set; }
}
