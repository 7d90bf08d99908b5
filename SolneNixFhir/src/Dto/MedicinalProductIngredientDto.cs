/*
 * Holds a medicinal product ingredient with role and allergenic indicator as text. Its
 * manufacturers are a list of references, which ManufacturerStr joins for display through the
 * plural formatter.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicinalProductIngredientDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductIngredient? FhirMedicinalProductIngredient { get; set; }

    public string? Role { get; set; }

    public string? AllergenicIndicator { get; set; }

    public List<ReferenceDetailsDto>? Manufacturer { get; set; }

    [Display(Name = "Manufacturer")]
    public string? ManufacturerStr => ToStringHelper.ResourcesToCellString(Manufacturer);
}
