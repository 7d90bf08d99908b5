/*
 * Holds a nutrition order with status, intent and date-time as text. Patient and encounter are
 * references, each rendered by a labelled Str column that is recomputed on every read.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class NutritionOrderDto : BaseDto
{
    public Hl7.Fhir.Model.NutritionOrder? FhirNutritionOrder { get; set; }

    public string? Status { get; set; }

    public string? Intent { get; set; }

    public string? DateTime { get; set; }

    public ReferenceDetailsDto? Patient { get; set; }

    [Display(Name = "Patient")]
    public string? PatientStr => ToStringHelper.ResourceToCellString(Patient);

    public ReferenceDetailsDto? Encounter { get; set; }

    [Display(Name = "Encounter")]
    public string? EncounterStr => ToStringHelper.ResourceToCellString(Encounter);
}
