/*
 * Contract for querying FHIR data for the app: resources by id, identifier, url or saved query,
 * plus binaries, history and a server's capabilities. Most results are wrapped in
 * QueryResourceResponse.
 */
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using Cyvoto.Client.Fhir.Data.Dto.Common;

namespace SolneNix.Services
{
    public interface IQueryService
    {
        byte[] QueryBinary(string id);
        QueryResourceResponse QueryResourceByIdentifier(FhirObjectType resource, string identifier);
        QueryResourceResponse QueryResourceById(FhirObjectType resource, string id);
        ResourceDto QueryResourceHistory(FhirObjectType resource, string url = null);
        QueryResourceResponse QueryResource(FhirObjectType resource, string url = null);
        ServerCapability QueryServerCapability(FhirServer serverDetails);
        QueryResourceResponse QueryResourceWithUrl(string url, FhirObjectType? resourceType);
        /// <summary>
        /// This overload differs from the one above by taking a server id and the query text
        /// instead of a resource type and url.
        /// </summary>
        QueryResourceResponse QueryResource(string serverId, string query, FhirObjectType? objectType);
        QueryResourceResponse QueryDefaultResource(FhirObjectType objectType);
        FhirObjectType? GetObjectTypeFromResourceDto(ResourceDto resource);
    }
}
