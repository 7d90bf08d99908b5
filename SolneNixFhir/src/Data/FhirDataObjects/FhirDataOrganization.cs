/*
 * Collects FHIR Organization resources one at a time and turns them into flat OrganizationDto rows
 * or into a JSON array. AddResource fills a private list that SerializeData and MapToDto both
 * read, so results reflect only what was added before the call. Resources of any other type are
 * refused and leave the list unchanged. Nested FHIR values are flattened to text through
 * ToStringHelper, and the parent reference becomes a reference DTO through FhirResourceHelper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using SolneNix.Common.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataOrganization : IFhirDataObj
    {
        /// <summary>
        /// Keeps accepted resources in arrival order; nothing removes duplicates, so adding the
        /// same Organization twice yields two DTOs.
        /// </summary>
        private List<Organization> Organizations { get; set; }

        public FhirDataOrganization()
        {
            Organizations = new List<Organization>();
        }

        public bool AddResource(Resource resource)
        {
            // Returns false and stores nothing when the resource is not an Organization.
            if (resource is Organization organization)
            {
                Organizations.Add(organization);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // System.Text.Json writes the list as a JSON array using the caller's options; with
            // nothing added the result is an empty array.
            return JsonSerializer.Serialize(Organizations, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtos = new List<BaseDto>(); 

            foreach (Organization organization in Organizations)
            {
                // ID and FhirId both take the resource Id, and the raw resource is kept twice, as
                // FhirOrganization and BaseResource. Active becomes "True" or "False", or null
                // when absent. Contact names are projected one per contact before being joined
                // into a single cell.
                var organizationDto = new OrganizationDto
                {
                    ID = organization.Id,
                    FhirObjectType = FhirObjectType.Organization,
                    FhirOrganization = organization,
                    BaseResource = organization,
                    FhirId = organization.Id,
                    Identifiers = ToStringHelper.IdentifierToString(organization.Identifier),
                    Active = organization.Active?.ToString(),
                    Type = ToStringHelper.CodeableConceptsListToCellString(organization.Type),
                    Name = organization.Name,
                    Alias = ToStringHelper.ListToCellString(organization.Alias.ToList()),
                    Address = ToStringHelper.AddressToString(organization.Address),
                    Telecom = ToStringHelper.ContactListToCellString(organization.Telecom),
                    Contacts = ToStringHelper.HumanNamesToCellString(organization.Contact?.Select(a => a.Name)
                        .ToList()),
                    PartOf = FhirResourceHelper.ReferenceDtoFromObject(organization.PartOf),
                    LastUpdated = organization.Meta?.LastUpdated?.DateTime,
                };

                dtos.Add(organizationDto);
            }

            return dtos;
        }
    }
}
