/*
 * Flattens a medication statement into text fields and references for display. Single references
 * use ResourceToCellString, and lists such as BasedOn, PartOf and Reason use
 * ResourcesToCellString. As in the request DTO, the Medication column prefers MedicationCode over
 * the reference.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationStatementDto : BaseDto
{
    public Hl7.Fhir.Model.MedicationStatement? FhirMedicationStatement { get; set; }

    public string? Status { get; set; }

    public string? Category { get; set; }

    public string? ReasonCode { get; set; }

    public string? Note { get; set; }

    public string? Dosage { get; set; }

    public string? MedicationCode { get; set; }

    public ReferenceDetailsDto? Medication { get; set; }

    /// <summary>
    /// With MedicationCode null or "", the Medication reference is formatted instead; any non-empty
    /// code wins, so a code of "X" yields "X" whatever reference is set.
    /// </summary>
    [Display(Name = "Medication")]
    public string? MedicationStr => !string.IsNullOrEmpty(MedicationCode)
        ? MedicationCode
        : ToStringHelper.ResourceToCellString(Medication);

    public List<ReferenceDetailsDto>? BasedOn { get; set; }

    [Display(Name = "BasedOn")]
    public string? BasedOnStr => ToStringHelper.ResourcesToCellString(BasedOn);

    public List<ReferenceDetailsDto>? PartOf { get; set; }

    [Display(Name = "PartOf")]
    public string? PartOfStr => ToStringHelper.ResourcesToCellString(PartOf);

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public ReferenceDetailsDto? Context { get; set; }

    [Display(Name = "Context")]
    public string? ContextStr => ToStringHelper.ResourceToCellString(Context);

    /// <summary>
    /// Reason is a list of references, separate from the ReasonCode text field; both can be filled
    /// at once.
    /// </summary>
    public List<ReferenceDetailsDto>? Reason { get; set; }

    [Display(Name = "Reason")]
    public string? ReasonStr => ToStringHelper.ResourcesToCellString(Reason);

}
