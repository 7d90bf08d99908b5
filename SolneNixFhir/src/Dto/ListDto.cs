/*
 * Flattens a list resource for display: the library's List object sits beside plain text fields
 * and reference objects. Each reference is paired with a read-only Str property that formats it
 * through ToStringHelper. Its Display attribute gives the column header.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class ListDto : BaseDto
{
    public Hl7.Fhir.Model.List? FhirList { get; set; }

    public string? Status { get; set; }

    public string? Mode { get; set; }

    public string? Title { get; set; }

    public string? Code { get; set; }

    public string? Date { get; set; }

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public ReferenceDetailsDto? Encounter { get; set; }

    [Display(Name = "Encounter")]
    public string? EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

    public List<ReferenceDetailsDto>? Entry { get; set; }

    /// <summary>
    /// Entry can hold many references, so it goes through the plural ResourcesToCellString instead
    /// of the single-reference formatter that Subject and Encounter use.
    /// </summary>
    [Display(Name = "Entry")]
    public string? EntryStr => ToStringHelper.ResourcesToCellString(Entry);

}
