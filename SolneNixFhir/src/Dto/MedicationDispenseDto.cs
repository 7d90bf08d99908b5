/*
 * Keeps a medication dispense resource with status, category, type and medication as text. Subject
 * and context are references rendered by their Str columns.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationDispenseDto : BaseDto
{
    public Hl7.Fhir.Model.MedicationDispense? FhirMedicationDispense { get; set; }

    public string? Status { get; set; }

    public string? Category { get; set; }

    public string? Type { get; set; }

    /// <summary>
    /// Medication is plain text here, with no reference to fall back on.
    /// </summary>
    public string? Medication { get; set; }

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public ReferenceDetailsDto? Context { get; set; }

    [Display(Name = "Context")]
    public string? ContextStr => ToStringHelper.ResourceToCellString(Context);
}
