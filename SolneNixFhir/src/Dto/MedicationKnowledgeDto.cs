/*
 * Holds a medication knowledge resource with status, code and amount as text, plus ingredient and
 * manufacturer references for display.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationKnowledgeDto : BaseDto
{
    public Hl7.Fhir.Model.MedicationKnowledge? FhirMedicationKnowledge { get; set; }

    public string? Status { get; set; }

    public string? Code { get; set; }

    public string? Amount { get; set; }

    public List<ReferenceDetailsDto>? Ingredients { get; set; }

    /// <summary>
    /// Ingredients is a list of references, so it is joined by the plural formatter; Manufacturer
    /// is single.
    /// </summary>
    [Display(Name = "Ingredients")]
    public string? IngredientsStr => ToStringHelper.ResourcesToCellString(Ingredients);

    public ReferenceDetailsDto? Manufacturer { get; set; }

    [Display(Name = "Manufacturer")]
    public string? ManufacturerStr => ToStringHelper.ResourceToCellString(Manufacturer);

}
