/*
 * Keeps a medication resource with code, status, form and amount as text, and a manufacturer
 * reference that ManufacturerStr renders for display through ToStringHelper.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationDto : BaseDto
{
    public Hl7.Fhir.Model.Medication? FhirMedication { get; set; }

    public string? Code { get; set; }

    public string? Status { get; set; }

    public string? Form { get; set; }

    public string? Amount { get; set; }

    public ReferenceDetailsDto? Manufacturer { get; set; }

    [Display(Name = "Manufacturer")]
    public string? ManufacturerStr => ToStringHelper.ResourceToCellString(Manufacturer);
}
