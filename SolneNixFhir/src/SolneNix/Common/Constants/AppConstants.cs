namespace SolneNix.Common.Constants;

public static class AppConstants
{
    /// <summary>
    /// The per-user application data folder of the program.
    /// </summary>
    public static string APP_DATA_FOLDER =>
        $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}{Path.DirectorySeparatorChar}Cyvoto";

    public const string Version = "0.9.0";

    public const string FhirServersFileName = "fhirServers";
    public const string FhirServersFileExtension = "dat";
    public const string FhirServersNew = FhirServersFileName + "." + FhirServersFileExtension;
    public const string FhirServersOld = FhirServersFileName + ".json";
    public const string FhirBackupFolderName = "Backups";
    public const string FhirBackupOldFolderName = "Old";
    /// <summary>
    /// Backup file name from the file name and the time of the backup.
    /// </summary>
    public const string FhirBackupFileNameTemplate = "{0}-{1:yyyyMMddHHmmssfff}.bak";
    /// <summary>
    /// Search pattern of the backups of one file name.
    /// </summary>
    public const string FhirBackupFileNamePattern = "{0}-*.bak";

    public const string SavedQueriesFolderName = "SavedQueries";
    public const string SavedQueriesFileName = "savedQueries";
    public const string SavedQueriesFileExtension = "dat";
    public const string InvalidSavedQueriesFileContentExceptionMessage =
        "The saved queries file could not be read. Its content is not valid.";

    public const int MaxLinesPerCell = 5;
    public const string PercentageProblemChars = "%";
    public const string PercentageProblemCharsReplacement = " percent";
    public const string AWSServiceName = "healthlake";
    public const string DefaultCategoryName = "All";
    public const string ResourceKeyParentSeparator = "_parent_";
    public const char ResourceKeysSeparator = ',';

    public const string CallHomeFile = "callHome.txt";
    public const string CallHomeEndpoint = "https://callhome.example/";
    public const string CallHomeEndpointMethod = "api/open";
    public const string CallHomeKey = "";

    public const string WebsiteHome = "https://cyvoto.example/";
    public const string WebsiteHelp = "https://cyvoto.example/help";
    public const string WebsiteForum = "https://cyvoto.example/forum";
    public const string WebsiteIntegrations = "https://cyvoto.example/integrations";

    /// <summary>
    /// The end of the beta: after it the query page is closed.
    /// </summary>
    public static readonly DateTime BetaReleaseExipration = new DateTime(2026, 12, 13);
}
