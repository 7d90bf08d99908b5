/*
 * Static holder of the active server, loaded lazily as the first saved server flagged currently
 * active; while the field is null, each read reloads the list.
 */
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Helpers;

namespace Cyvoto.Client.Fhir.Data.Helpers;
public static class ServerProvider
{
    private static FhirServer _activeServer = null;

    public static FhirServer ActiveServer
    {
        get
        {
            if (_activeServer == null)
            {
                _activeServer = ServerHelper.LoadFhirServers().FirstOrDefault(s => s.CurrentlyActive);
            }

            return _activeServer;
        }

        set { _activeServer = value; }
    }
}
