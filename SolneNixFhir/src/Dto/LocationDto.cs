/*
 * Holds a location resource in flat, display-ready form: the library Location object, text fields
 * for status, names, type, contact and address, and three references. Each reference has a Str
 * companion that is recomputed on every read from whatever reference is currently assigned.
 * Nothing in this class keeps the text fields in step with FhirLocation.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class LocationDto : BaseDto
{
    public Hl7.Fhir.Model.Location? FhirLocation { get; set; }

    public string? Status { get; set; }

    public string? OperationalStatus { get; set; }

    public string? Name { get; set; }

    public string? Alias { get; set; }

    public string? Description { get; set; }

    public string? Type { get; set; }

    public string? Contact { get; set; }

    public string? Address { get; set; }

    public ReferenceDetailsDto? ManagingOrganization { get; set; }

    [Display(Name = "Managing Organization")]
    public string? ManagingOrganizationStr => ToStringHelper.ResourceToCellString(ManagingOrganization);

    public ReferenceDetailsDto? PartOf { get; set; }

    [Display(Name = "Part Of")]
    public string? PartOfStr => ToStringHelper.ResourceToCellString(PartOf);

    public List<ReferenceDetailsDto>? Endpoint { get; set; }

    /// <summary>
    /// Endpoint may hold several references, so it uses the list formatter; ManagingOrganization
    /// and PartOf are single and use the one-reference formatter.
    /// </summary>
    [Display(Name = "Endpoint")]
    public string? EndpointStr => ToStringHelper.ResourcesToCellString(Endpoint);
}
