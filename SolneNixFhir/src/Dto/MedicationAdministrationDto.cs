/*
 * Holds a medication administration resource with status, category and dosage as text. Subject and
 * context are references, each shown through a labelled Str column that ToStringHelper formats on
 * every read.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MedicationAdministrationDto : BaseDto
{
    public Hl7.Fhir.Model.MedicationAdministration? FhirMedicationAdministration { get; set; }

    public string? Status { get; set; }

    public string? Category { get; set; }

    public string? Dosage { get; set; }

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public ReferenceDetailsDto? Context { get; set; }

    [Display(Name = "Context")]
    public string? ContextStr => ToStringHelper.ResourceToCellString(Context);
}
