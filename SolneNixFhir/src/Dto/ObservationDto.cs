/*
 * Flattens an observation into text fields such as status, code, value and components, plus many
 * references for display. Each reference has a read-only Str column with a Display label. Lists
 * use ResourcesToCellString and single references use ResourceToCellString. The library
 * Observation object is kept alongside, and nothing here keeps it in step with the text.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class ObservationDto : BaseDto
{
    public Hl7.Fhir.Model.Observation? FhirObservation { get; set; }

    public string? Status { get; set; }

    public string? Category { get; set; }

    public string? Code { get; set; }

    public string? Value { get; set; }

    public string? Interpretation { get; set; }

    public string? Note { get; set; }

    public string? BodySite { get; set; }

    public string? Method { get; set; }

    /// <summary>
    /// Components is already a single string, while list-valued references stay as separate
    /// ReferenceDetailsDto items until their Str column joins them.
    /// </summary>
    public string? Components { get; set; }

    public List<ReferenceDetailsDto>? BasedOn { get; set; }

    [Display(Name = "BasedOn")]
    public string? BasedOnStr => ToStringHelper.ResourcesToCellString(BasedOn);

    public List<ReferenceDetailsDto>? PartOf { get; set; }

    [Display(Name = "PartOf")]
    public string? PartOfStr => ToStringHelper.ResourcesToCellString(PartOf);

    public ReferenceDetailsDto? Subject { get; set; }

    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    public List<ReferenceDetailsDto>? Focus { get; set; }

    [Display(Name = "Focus")]
    public string? FocusStr => ToStringHelper.ResourcesToCellString(Focus);

    /// <summary>
    /// Focus and Performer are lists and use the plural formatter; Subject, Encounter, Specimen and
    /// Device are single references.
    /// </summary>
    public List<ReferenceDetailsDto>? Performer { get; set; }

    [Display(Name = "Performer")]
    public string? PerformerStr => ToStringHelper.ResourcesToCellString(Performer);

    public ReferenceDetailsDto? Encounter { get; set; }

    [Display(Name = "Encounter")]
    public string? EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

    public ReferenceDetailsDto? Specimen { get; set; }

    [Display(Name = "Specimen")]
    public string? SpecimenStr => ToStringHelper.ResourceToCellString(Specimen);

    public ReferenceDetailsDto? Device { get; set; }

    [Display(Name = "Device")]
    public string? DeviceStr => ToStringHelper.ResourceToCellString(Device);

}
