/*
 * Flattens a media resource into status, type and creation text plus subject, encounter and
 * operator references, each shown through a labelled Str column.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MediaDto : BaseDto
{
    public Hl7.Fhir.Model.Media? FhirMedia { get; set; }

    public string? Status { get; set; }

    public string? Type { get; set; }

    public string? Created { get; set; }

    public ReferenceDetailsDto? Subject { get; set; }

    /// <summary>
    /// Str properties have no backing field and no setter, so each read reflects whatever reference
    /// is assigned at that moment.
    /// </summary>
    [Display(Name = "Subject")]
    public string? SubjectStr => ToStringHelper.ResourceToCellString(Subject);


    public ReferenceDetailsDto? Encounter { get; set; }

    [Display(Name = "Encounter")]
    public string? EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

    public ReferenceDetailsDto? Operator { get; set; }

    [Display(Name = "Operator")]
    public string? OperatorStr => ToStringHelper.ResourceToCellString(Operator);
}
