/*
 * Contract for getting FHIR clients, for the active server or for a given url, and the parse
 * errors recorded for them.
 */
using Hl7.Fhir.Rest;
using SolneNix.Fhir.Data.Serializers;

namespace Cyvoto.Client.Fhir.Data.Helpers;

public interface IFhirClientProvider
{
    void DiscardCurrentClient();
    FhirClient GetFhirClient(string url = null);
    FhirClient GetActiveServerFhirClient();
    List<ParseDataError> GetCurrentClientErrors();
    List<ParseDataError> GetClientErrors(FhirClient client);
}
