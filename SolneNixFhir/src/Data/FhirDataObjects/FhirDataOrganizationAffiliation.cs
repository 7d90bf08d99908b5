/*
 * Gathers OrganizationAffiliation resources and maps each into an OrganizationAffiliationDto or
 * serializes the whole set to JSON. AddResource accepts only that resource type and appends it to
 * a private list, which is then read by SerializeData and MapToDto in insertion order. MapToDto
 * flattens codes, period and identifiers to text with ToStringHelper and turns the linked
 * organizations, locations and services into reference DTOs through FhirResourceHelper.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Common.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataOrganizationAffiliation : IFhirDataObj
    {
        private List<OrganizationAffiliation> OrganizationAffiliations { get; set; }

        public FhirDataOrganizationAffiliation()
        {
            OrganizationAffiliations = new List<OrganizationAffiliation>();
        }

        public bool AddResource(Resource resource)
        {
            // Only OrganizationAffiliation resources are stored; anything else returns false and
            // leaves the list unchanged.
            if (resource is OrganizationAffiliation exception)
            {
                OrganizationAffiliations.Add(exception);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // System.Text.Json writes the list as a JSON array with the given options; an empty
            // collection gives an empty array.
            return JsonSerializer.Serialize(OrganizationAffiliations, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var dtos = new List<BaseDto>();

            foreach (var organizationAffiliation in OrganizationAffiliations)
            {
                // Single references (Organization, ParticipatingOrganization) go through
                // ReferenceDtoFromObject, while the Location and HealthcareService lists go
                // through ReferencesDtoFromObjectList. The FHIR Specialty element lands in the
                // Speciality property. LastUpdated takes DateTimeOffset.DateTime, which keeps the
                // clock time but drops the offset, so 10:00+02:00 becomes 10:00. Active is "True",
                // "False" or null when absent.
                var organizationAffiliationDto = new OrganizationAffiliationDto
                {
                    ID = organizationAffiliation.Id,
                    FhirObjectType = FhirObjectType.OrganizationAffiliation,
                    FhirOrganizationAffiliation = organizationAffiliation,
                    BaseResource = organizationAffiliation,
                    FhirId = organizationAffiliation.Id,
                    Identifiers = ToStringHelper.IdentifierToString(organizationAffiliation.Identifier),
                    LastUpdated = organizationAffiliation.Meta?.LastUpdated?.DateTime,
                    Active = organizationAffiliation.Active?.ToString(),
                    Period = ToStringHelper.DataTypeObjectToString(organizationAffiliation.Period),
                    Code = ToStringHelper.CodeableConceptsListToCellString(organizationAffiliation.Code),
                    Speciality = ToStringHelper.CodeableConceptsListToCellString(organizationAffiliation.Specialty),
                    Organization = FhirResourceHelper.ReferenceDtoFromObject(organizationAffiliation.Organization),
                    ParticipatingOrganization = FhirResourceHelper.ReferenceDtoFromObject(organizationAffiliation.ParticipatingOrganization),
                    Location = FhirResourceHelper.ReferencesDtoFromObjectList(organizationAffiliation.Location),
                    HealthcareService = FhirResourceHelper.ReferencesDtoFromObjectList(organizationAffiliation.HealthcareService),
                };

                dtos.Add(organizationAffiliationDto);
            }

            return dtos;
        }
    }
}
