/*
 * Holds a pharmaceutical medicinal product with administrable dose form and unit of presentation
 * as text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductPharmaceuticalDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductPharmaceutical? FhirMedicinalProductPharmaceutical { get; set; }

    public string? AdministrableDoseForm { get; set; }

    public string? UnitOfPresentation { get; set; }
}
