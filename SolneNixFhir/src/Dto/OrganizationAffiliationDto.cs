/*
 * Holds an organization affiliation with active flag, period, code and speciality as text. It has
 * two single organization references and two reference lists. Each is shown through a read-only
 * Str column formatted by ToStringHelper on every read, labelled for display by its Display
 * attribute.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class OrganizationAffiliationDto : BaseDto
{
    public Hl7.Fhir.Model.OrganizationAffiliation? FhirOrganizationAffiliation { get; set; }

    public string? Active { get; set; }

    public string? Period { get; set; }

    public string? Code { get; set; }

    public string? Speciality { get; set; }

    public ReferenceDetailsDto? Organization { get; set; }

    [Display(Name = "Organization")]
    public string? OrganizationStr => ToStringHelper.ResourceToCellString(Organization);

    public ReferenceDetailsDto? ParticipatingOrganization { get; set; }

    [Display(Name = "Participating Organization")]
    public string? ParticipatingOrganizationStr => ToStringHelper.ResourceToCellString(ParticipatingOrganization);

    /// <summary>
    /// Location and HealthcareService hold lists and use the plural formatter; Organization and
    /// ParticipatingOrganization are single.
    /// </summary>
    public List<ReferenceDetailsDto>? Location { get; set; }

    [Display(Name = "Location")]
    public string? LocationStr => ToStringHelper.ResourcesToCellString(Location);

    public List<ReferenceDetailsDto>? HealthcareService { get; set; }

    [Display(Name = "Healthcare Service")]
    public string? HealthcareServiceStr => ToStringHelper.ResourcesToCellString(HealthcareService);
}
