/*
 * Holds a FHIR Task together with its fields as strings, plus three reference details objects that
 * are each turned into a single display string by a computed property.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto;

public class TaskDto : BaseDto
{
    public Hl7.Fhir.Model.Task FhirTask { get; set; }
    public string Status { get; set; }
    public string BusinessStatus { get; set; }
    public string Intent { get; set; }
    public string Code { get; set; }
    public string Description { get; set; }
    public string Input { get; set; }
    public string Output { get; set; }

    public ReferenceDetailsDto Encounter { get; set; }

    /// <summary>
    /// Recomputed from Encounter on every read; the Display name shows it under the plain reference
    /// name.
    /// </summary>
    [Display(Name = "Encounter")]
    public string EncounterStr => Encounter.ResourceToCellString();

    public ReferenceDetailsDto Owner { get; set; }

    [Display(Name = "Owner")]
    public string OwnerStr => Owner.ResourceToCellString();

    public ReferenceDetailsDto Requester { get; set; }

    [Display(Name = "Requester")]
    public string RequesterStr => Requester.ResourceToCellString();
}
