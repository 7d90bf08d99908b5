/*
 * Holds one process-wide, mutable list of log strings.
 */
namespace SolneNix.Fhir.Data.Helpers;

public static class ConsoleLogs
{
    public static List<string> Logs = new List<string>();
}
