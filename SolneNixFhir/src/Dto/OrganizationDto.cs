/*
 * Holds an organization with active flag, type, names, address, telecom and contacts as text. Its
 * parent organization is the PartOf reference, shown through PartOfStr under the label "PartOf"
 * with no space.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class OrganizationDto : BaseDto
{
    public Hl7.Fhir.Model.Organization? FhirOrganization { get; set; }

    public string? Active { get; set; }

    public string? Type { get; set; }

    public string? Name { get; set; }

    public string? Alias { get; set; }

    public string? Address { get; set; }

    public string? Telecom { get; set; }

    public string? Contacts { get; set; }

    public ReferenceDetailsDto? PartOf { get; set; }

    [Display(Name = "PartOf")]
    public string? PartOfStr => ToStringHelper.ResourceToCellString(PartOf);
}
