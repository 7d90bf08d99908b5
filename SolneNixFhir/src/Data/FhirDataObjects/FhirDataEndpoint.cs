/*
 * Collects FHIR Endpoint resources as they are added, then outputs the whole set in one of two
 * ways: as a JSON array or as one flat EndpointDto per resource. AddResource keeps only Endpoint
 * instances and returns false for any other type. Both output methods read the same list, in the
 * order the resources were added.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataEndpoint : IFhirDataObj
    {

        /// <summary>
        /// Set to an empty list by the constructor and only appended to afterwards; nothing here
        /// removes entries.
        /// </summary>
        private List<Endpoint> Endpoints { get; set; }

        public FhirDataEndpoint()
        {
            Endpoints = new List<Endpoint>();
        }

        public bool AddResource(Resource resource)
        {

            // A null resource fails this pattern match, so the method returns false instead of
            // throwing.
            if (resource is Endpoint obj)
            {
                Endpoints.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Passing List<Endpoint> as the declared type makes the serializer use it; an empty
            // collection becomes an empty JSON array.
            return JsonSerializer.Serialize(Endpoints, typeof(List<Endpoint>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            foreach (var endpoint in Endpoints)
            {

                // ID and FhirId both take endpoint.Id, and the resource is attached twice, as
                // FhirEndpoint and as BaseResource. The null-conditional reads make LastUpdated
                // and Status null when Meta, LastUpdated or Status is missing.
                var fhirDataEndpointDto = new EndpointDto

                {
                    ID = endpoint.Id,
                    FhirObjectType = FhirObjectType.Endpoint,
                    FhirEndpoint = endpoint,
                    BaseResource = endpoint,
                    FhirId = endpoint.Id,
                    Identifiers = ToStringHelper.IdentifierToString(endpoint.Identifier),
                    LastUpdated = endpoint.Meta?.LastUpdated?.DateTime,
                    Status = endpoint.Status?.ToString(),
                    ConnectionType = ToStringHelper.CodingToCellString(endpoint.ConnectionType),
                    Name = endpoint.Name,
                    PayloadType = ToStringHelper.CodeableConceptsListToCellString(endpoint.PayloadType),
                    Address = endpoint.Address,
                    ManagingOrganization = FhirResourceHelper.ReferenceDtoFromObject(endpoint.ManagingOrganization)
                };


                returnList.Add(fhirDataEndpointDto);

            }

            // Holds one DTO per stored Endpoint in insertion order, or is empty if nothing was
            // added.
            return returnList;
        }

    }
}
