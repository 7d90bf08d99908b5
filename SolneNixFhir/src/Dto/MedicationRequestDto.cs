/*
 * Flattens a medication request into text fields and references for tabular display. Each
 * reference has a read-only Str column with a Display label. Single references go through
 * ResourceToCellString and lists through ResourcesToCellString. The Medication column is the
 * exception: it shows MedicationCode when set and formats the Medication reference otherwise.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationRequestDto : BaseDto
{
    public Hl7.Fhir.Model.MedicationRequest? FhirMedicationRequest { get; set; }

    public string? Status { get; set; }

    public string? StatusReason { get; set; }

    public string? Intent { get; set; }

    public string? Category { get; set; }

    public string? Priority { get; set; }

    public string? AuthoredOn { get; set; }

    public string? TherapyType { get; set; }

    public string? Note { get; set; }

    public string? Dosage { get; set; }

    public string? MedicationCode { get; set; }

    /// <summary>
    /// MedicationConcept has no display column of its own here and plays no part in MedicationStr.
    /// </summary>
    public string? MedicationConcept { get; set; }

    public ReferenceDetailsDto? Medication { get; set; }

    /// <summary>
    /// Null and "" both count as unset. MedicationCode = "" with a Medication reference set yields
    /// the formatted reference; MedicationCode = "X" yields "X" even when the reference is also
    /// set.
    /// </summary>
    [Display(Name = "Medication")]
    public string? MedicationStr => !string.IsNullOrEmpty(MedicationCode)
        ? MedicationCode
        : ToStringHelper.ResourceToCellString(Medication);

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public ReferenceDetailsDto? Encounter { get; set; }

    [Display(Name = "Encounter")]
    public string? EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

    public ReferenceDetailsDto? Requester { get; set; }

    [Display(Name = "Requester")]
    public string? RequesterStr => ToStringHelper.ResourceToCellString(Requester);

    public ReferenceDetailsDto? Performer { get; set; }

    [Display(Name = "Performer")]
    public string? PerformerStr => ToStringHelper.ResourceToCellString(Performer);

    public List<ReferenceDetailsDto>? Reason { get; set; }

    [Display(Name = "Reason")]
    public string? ReasonStr => ToStringHelper.ResourcesToCellString(Reason);

    public List<ReferenceDetailsDto>? Insurance { get; set; }

    [Display(Name = "Insurance")]
    public string? InsuranceStr => ToStringHelper.ResourcesToCellString(Insurance);

    public List<ReferenceDetailsDto>? SupportingInfo { get; set; }

    /// <summary>
    /// The column header reads "Supporting", not the property name.
    /// </summary>
    [Display(Name = "Supporting")]
    public string? SupportingInfoStr => ToStringHelper.ResourcesToCellString(SupportingInfo);
}
