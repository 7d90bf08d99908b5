/*
 * Carries a parameters resource with a name and value as text, and a list of resource references
 * that ResourcesStr joins into one display cell through the plural formatter.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class ParametersDto : BaseDto
{
    public Hl7.Fhir.Model.Parameters? FhirParameters { get; set; }

    public string? Name { get; set; }

    public string? Value { get; set; }

    public List<ReferenceDetailsDto>? Resources { get; set; }

    [Display(Name = "Resources")]
    public string? ResourcesStr => ToStringHelper.ResourcesToCellString(Resources);

}
