/*
 * Collects Location resources through AddResource, serializes them as JSON on request and turns
 * each one into a LocationDto row. AddResource fills the private list that both SerializeData and
 * MapToDto read, so their output covers only resources added before the call. Each row keeps the
 * raw resource as FhirLocation and BaseResource next to the display cells built by the helper
 * formatters.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds Location resources and maps each to one summary row, in insertion order.
    /// </summary>
    public class FhirDataLocation : IFhirDataObj
    {
        private List<Location> Locations { get; set; }

        public FhirDataLocation()
        {
            Locations = new List<Location>();
        }

        public bool AddResource(Resource resource)
        {
            // Only Location instances are accepted; anything else returns false.
            if (resource is Location loc)
            {
                // No duplicate check is made, so adding the same Location twice gives two
                // serialized entries and two rows.
                Locations.Add(loc);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes the held Location objects as they are with the caller's options; with
            // nothing added this gives an empty JSON array.
            return JsonSerializer.Serialize(Locations, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            // Builds one row per stored Location; with nothing added, an empty list is returned.
            foreach (var fl in Locations)
            {
                // OperationalStatus and Address are single values wrapped in one-element lists so
                // the list-based cell formatters can be reused; the wrapped element may be null.
                var loc = new LocationDto
                {
                    ID = fl.Id,
                    FhirObjectType = Enums.FhirObjectType.Location,
                    FhirLocation = fl,
                    BaseResource = fl,
                    FhirId = fl.Id,
                    LastUpdated = fl.Meta?.LastUpdated?.DateTime,
                    Status = fl.Status?.ToString(),
                    OperationalStatus = new List<Coding> {fl.OperationalStatus}.CodingListToCellString(),
                    Identifiers = fl.Identifier.IdentifierToString(),
                    Name = fl.Name,
                    Alias = fl.Alias.ToList().ListToCellString(),
                    Description = fl.Description,
                    Type = fl.Type.CodeableConceptsListToCellString(),
                    Contact = fl.Telecom.ContactListToCellString(),
                    Address = new List<Address> {fl.Address}.AddressToString(null),
                    ManagingOrganization = fl.ManagingOrganization.ReferenceDtoFromObject(),
                    PartOf = fl.PartOf.ReferenceDtoFromObject(),
                    Endpoint = fl.Endpoint.ReferencesDtoFromObjectList()
                };

                retVal.Add(loc);
            }

            return retVal;
        }
    }
}
