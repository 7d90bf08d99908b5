/*
 * Contract for the data layer's calls to a FHIR server: capabilities, binaries, single resources,
 * history and searches by url. Results come back either as a raw Bundle or mapped to response
 * DTOs; the url-based QueryResource takes an optional client and object type.
 */
using Hl7.Fhir.Rest;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Dto.Core;
using Cyvoto.Client.Fhir.Data.Dto.Common;

namespace SolneNix.Fhir.Data;

public interface IFhirDataService
{
    void DiscardFhirClient();
    ServerCapability QueryServerCapability(FhirServer serverDetails);
    byte[] QueryBinary(string id);
    QueryResourceResponse QueryResourceByIdentifier(FhirObjectType resource, string identifier);
    QueryResourceResponse QueryResourceById(FhirObjectType resource, string id);
    Bundle GetHistoryFromUrl(FhirClient client, string url);
    Bundle GetFromUrl(FhirClient client, string url);
    ResourceDto QueryResourceHistory(FhirObjectType resource, string url);
    ResourceDto QueryResource(FhirObjectType resource, string url);
    QueryResourceResponse QueryResource(string url, FhirClient client = null, FhirObjectType? objectType = null);
}
