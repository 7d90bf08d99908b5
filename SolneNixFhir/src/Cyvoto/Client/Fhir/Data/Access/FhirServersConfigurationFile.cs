/*
 * Root of the servers configuration file, holding the app version, a timestamp, the servers and
 * all categories; both lists start empty, so lists absent from the JSON read back as empty.
 */
using SolneNix.Fhir.Data.Access;

namespace Cyvoto.Client.Fhir.Data.Access;
public class FhirServersConfigurationFile
{
    public FhirServersConfigurationFile()
    {
        Servers = new List<FhirServer>();
        AllCategories = new List<FhirServerCategory>();
    }
    public string AppVersion { get; set; }
    public long Timestamp { get; set; }
    public List<FhirServer> Servers { get; set; }
    public List<FhirServerCategory> AllCategories { get; set; }
}
