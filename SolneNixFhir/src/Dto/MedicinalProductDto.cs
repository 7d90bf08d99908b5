/*
 * Carries a medicinal product resource with its type, domain and name as text; it defines no
 * formatted columns.
 */
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicinalProductDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProduct? FhirMedicinalProduct { get; set; }

    public string? Type { get; set; }

    public string? Domain { get; set; }

    public string? Name { get; set; }
}
