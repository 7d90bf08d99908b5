/*
 * Holds a molecular sequence resource with type and quantity as text. Patient, specimen, device
 * and performer are single references, each with a read-only Str column that formats it through
 * ToStringHelper and carries a Display label.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MolecularSequenceDto : BaseDto
{
    public Hl7.Fhir.Model.MolecularSequence? FhirMolecularSequence { get; set; }

    public string? Type { get; set; }

    /// <summary>
    /// Quantity is stored as text rather than a number, so no range or parse checks happen in this
    /// class.
    /// </summary>
    public string? Quantity { get; set; }

    public ReferenceDetailsDto? Patient { get; set; }

    [Display(Name = "Patient")]
    public string? PatientStr => ToStringHelper.ResourceToCellString(Patient);

    public ReferenceDetailsDto? Specimen { get; set; }

    [Display(Name = "Specimen")]
    public string? SpecimenStr => ToStringHelper.ResourceToCellString(Specimen);

    public ReferenceDetailsDto? Device { get; set; }

    [Display(Name = "Device")]
    public string? DeviceStr => ToStringHelper.ResourceToCellString(Device);

    public ReferenceDetailsDto? Performer { get; set; }

    [Display(Name = "Performer")]
    public string? PerformerStr => ToStringHelper.ResourceToCellString(Performer);

}
