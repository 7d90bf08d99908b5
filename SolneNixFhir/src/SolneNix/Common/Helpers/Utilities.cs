using System.Text;
using SolneNix.Common.Constants;

namespace SolneNix.Common.Helpers;

public static class Utilities
{
    private static readonly object DebugLogLock = new();

    /// <summary>
    /// Appends a timestamped line to the debug log in the application data folder. Logging never
    /// throws.
    /// </summary>
    public static void WriteToDebugLogFile(string message)
    {
        try
        {
            lock (DebugLogLock)
            {
                Directory.CreateDirectory(AppConstants.APP_DATA_FOLDER);
                File.AppendAllText($"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}debug.log",
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {message}{Environment.NewLine}");
            }
        }
        catch
        {
        }
    }

    public static void WriteToDebugLogFile(this Exception exception)
    {
        WriteToDebugLogFile(exception.Message);
        WriteToDebugLogFile(exception.StackTrace);
    }

    public static string[] LoadFile(string path)
    {
        return File.ReadAllLines(path);
    }

    public static string LoadFileToString(string path)
    {
        return File.ReadAllText(path);
    }

    public static void WriteFile(List<string> lines, string path)
    {
        File.WriteAllLines(path, lines);
    }
}

public static class DateHelper
{
    /// <summary>
    /// The date of a FHIR date string (year, year-month or full date), or null when there is none.
    /// </summary>
    public static DateTime? DateFromFhirDateString(string date)
    {
        if (string.IsNullOrEmpty(date) || !Hl7.Fhir.ElementModel.Types.Date.TryParse(date, out var fhirDate))
        {
            return null;
        }

        return fhirDate.ToDateTimeOffset(TimeSpan.Zero).DateTime;
    }

    public static string ConvertByteArrayToString(this byte[] bytes)
    {
        return bytes == null ? null : Encoding.UTF8.GetString(bytes);
    }
}
