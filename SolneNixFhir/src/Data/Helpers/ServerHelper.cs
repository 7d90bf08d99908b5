/*
 * Loads, migrates and saves the list of FHIR servers kept in an encrypted JSON file in the app
 * data folder. Each read decrypts the file with Encryptor and deserializes it. If that fails, it
 * backs up the file, retries with a converter for the older format and rewrites the file. Servers
 * missing an ID or name are filled in on each load. Writes stamp the app version and a Unix
 * timestamp, serialize indented JSON and encrypt it. Errors are logged to the debug log and
 * replaced by empty results.
 */
using System.Text.Json;
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Serializers;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Serializers;

namespace SolneNix.Fhir.Data.Helpers;

public static class ServerHelper
{
    /// <summary>
    /// Returns the whole file including categories; it does not itself save IDs generated during
    /// the load.
    /// </summary>
    public static FhirServersConfigurationFile ReadConfigurationFile()
    {
        try
        {
            var content = ReadServerConfigurationFileContent();
            var configurationFile = MapToServerConfigurationFile(content);
            configurationFile.Servers = GetServerDetailsFromConfigurationFile(configurationFile);
            return configurationFile;
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }

        return new FhirServersConfigurationFile();
    }

    /// <summary>
    /// Re-reads and decrypts the file on every call; a server stored without an ID gets a fresh
    /// GUID each time until the file is saved again.
    /// </summary>
    public static List<FhirServer> LoadFhirServers()
    {
        try
        {
            var content = ReadServerConfigurationFileContent();
            return GetServerDetailsFromConfigurationFile(MapToServerConfigurationFile(content));
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }
        return new List<FhirServer>();
    }

    /// <summary>
    /// Categories are returned as deserialized, without the ID and name fill-in that servers get.
    /// </summary>
    public static List<FhirServerCategory> LoadFhirServerCategories()
    {
        try
        {
            var content = ReadServerConfigurationFileContent();
            return MapToServerConfigurationFile(content).AllCategories;
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }
        return new List<FhirServerCategory>();
    }

    /// <summary>
    /// Reads the current file first so that its categories are kept when only the server list is
    /// replaced.
    /// </summary>
    public static void WriteFhirServersConnectionDetails(List<FhirServer> servers)
    {
        var configurationFile = ReadConfigurationFile();
        configurationFile.Servers = servers;
        WriteConfigurationFile(configurationFile);
    }

    /// <summary>
    /// Only Servers and AllCategories come from the argument; version and timestamp are set fresh.
    /// The file is overwritten whole, and failures are logged but not rethrown, so callers cannot
    /// tell that a write failed.
    /// </summary>
    public static void WriteConfigurationFile(FhirServersConfigurationFile configurationFile)
    {
        try
        {
            var pathToFile = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirServersNew}";
            var fileUpdated = JsonSerializer.Serialize(new FhirServersConfigurationFile
            {
                AppVersion = AppConstants.Version,
                Timestamp = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds(),
                Servers = configurationFile.Servers,
                AllCategories = configurationFile.AllCategories
            }, new JsonSerializerOptions()
            {
                WriteIndented = true
            });

            var encryptedFile = new Encryptor().Encrypt(fileUpdated);
            File.WriteAllText(pathToFile, encryptedFile);
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }
    }
    
    /// <summary>
    /// Runs only when the old plain-text file exists and the new encrypted file does not. The old
    /// JSON is parsed with the older-format converter and written encrypted. The old file is then
    /// renamed with a .BAK suffix, so later calls skip this branch.
    /// </summary>
    public static void ConvertServerDetailsToOauth2()
    {
        try
        {
            var pathToOldFile = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirServersOld}";
            var pathToNewFile = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirServersNew}";
            bool newFileExists = File.Exists(pathToNewFile);
            bool oldFileExists = File.Exists(pathToOldFile);
            if (!newFileExists && oldFileExists)
            {
                var fileContent = Utilities.LoadFileToString(pathToOldFile);
                TryDeserializeFhirServersConfigurationFile(fileContent, out var configurationFile, true);
                configurationFile.Servers = GetServerDetailsFromConfigurationFile(configurationFile);
                // Azure bearer-token settings become generic OAuth2 settings. The tenant id is
                // placed into the Microsoft login token endpoint, and the resource value goes into
                // the custom parameters.
                foreach (var server in configurationFile.Servers.Where(a => a.AuthenticationType == AuthenticationType.AzureBearerToken))
                {
                    server.Oauth2Params = new Oauth2Params()
                    {
                        ClientId = server.OauthParams.ClientId,
                        ClientSecret = server.OauthParams.ClientSecret,
                        GrantType = server.OauthParams.GrantType,
                        TokenEndpoint = "https://login.microsoftonline.com/" + server.OauthParams.TenantId + "/oauth2/token"
                    };
                    server.Oauth2Params.CustomParams.Add("resource", server.OauthParams.Resource);
                    server.OauthParams = null;
                    server.AuthenticationType = AuthenticationType.Oauth2BearerToken;
                }

                WriteConfigurationFile(configurationFile);
                File.Move(pathToOldFile, $"{pathToOldFile}.BAK");
                Utilities.WriteToDebugLogFile("Encrypted fhirServers file created");
            }
        }
        catch(Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }
    }

    /// <summary>
    /// A query starting with http is treated as an absolute URL and returned unchanged, with no
    /// server lookup. An unknown server ID, or an exception while building the URL, returns false
    /// with a null url.
    /// </summary>
    public static bool TryCreateUrl(string serverId, string query, out string url)
    {
        if (query.StartsWith("http"))
        {
            url = query;
            return true;
        }

        url = null;
        var server = LoadFhirServers().FirstOrDefault(s => s.ID == serverId);
        if (server != null)
        {
            try
            {
                url = CreateUrl(server, query);

                return url != null;
            } 
            catch (Exception) {}
        } else {
            return false;
        }

        return false;
    }

    public static string CreateUrl(FhirServer server, string query)
    {
        string url = server.Url;
        if (query != null)
        {
            if (url.Last() == '/')
            {
                if (query.Length > 0 && query.First() == '/')
                {
                    url += query.Substring(1);
                }
                else
                {
                    url += query;
                }
            }
            else
            {
                if (query.Length > 0 && query.First() == '/')
                {
                    url += query;
                }
                else
                {
                    url += "/";
                    url += query;
                }
            }
        }

        return url;
    }

    /// <summary>
    /// Returns an empty string when the file is missing or cannot be read or decrypted; the mapper
    /// turns that into an empty configuration.
    /// </summary>
    private static string ReadServerConfigurationFileContent()
    {
        var content = string.Empty;
        try
        {
            var pathToFile = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirServersNew}";
            if (File.Exists(pathToFile))
            {
                var fileContent = Utilities.LoadFileToString(pathToFile);
                content = new Encryptor().Decrypt(fileContent);
            }
        }
        catch (Exception e)
        {
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
        }
        return content;
    }

    /// <summary>
    /// The current format is tried first. If it fails, the file is backed up, parsed with the
    /// older-format converter and written back in the current format, so a later read succeeds on
    /// the first try.
    /// </summary>
    private static FhirServersConfigurationFile MapToServerConfigurationFile(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            try
            {
                if (!TryDeserializeFhirServersConfigurationFile(str, out var configurationFile))
                {
                    CopyServerFileToBackups();
                    TryDeserializeFhirServersConfigurationFile(str, out var newConfigurationFile, true);
                    Utilities.WriteToDebugLogFile($"{AppConstants.FhirServersNew} file updated to version {AppConstants.Version}");
                    WriteConfigurationFile(newConfigurationFile);
                    configurationFile = newConfigurationFile;
                }
                
                return configurationFile;
            }
            catch (Exception e)
            {
                Utilities.WriteToDebugLogFile(e.Message);
                Utilities.WriteToDebugLogFile(e.StackTrace);
            }
        }

        return new FhirServersConfigurationFile();
    }

    /// <summary>
    /// Changes the servers in place and returns that same list.
    /// </summary>
    private static List<FhirServer> GetServerDetailsFromConfigurationFile(FhirServersConfigurationFile configurationFile)
    {
        foreach (var server in configurationFile.Servers)
        {
            // Servers stored without an ID get a new one
            if (string.IsNullOrEmpty(server.ID))
            {
                server.ID = Guid.NewGuid().ToString();
            }

            // Name not specified during the creation, use URL as server name.
            if (string.IsNullOrEmpty(server.Name))
            {
                server.Name = server.Url;
            }
        }
        
        return configurationFile.Servers;
    }

    /// <summary>
    /// Any deserialization error gives false with an empty configuration object instead of an
    /// exception.
    /// </summary>
    private static bool TryDeserializeFhirServersConfigurationFile(string data, out FhirServersConfigurationFile configurationFile, bool isOlderVersion = false)
    {
        try
        {
            configurationFile = isOlderVersion
                ? JsonSerializer.Deserialize<FhirServersConfigurationFile>(data, new JsonSerializerOptions()
                {
                    Converters =
                    {
                        new ServerFileConverter()
                    }
                })
                : JsonSerializer.Deserialize<FhirServersConfigurationFile>(data);
        }
        catch (Exception)
        {
            configurationFile = new FhirServersConfigurationFile();
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Copies the current file into the backup folder under a name built from the local date as
    /// yyyyMMdd. If that name is taken, (1), (2) and so on go before the extension until a free
    /// name is found.
    /// </summary>
    private static void CopyServerFileToBackups()
    {
        var pathToFile = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirServersNew}";
        var pathToBackupFiles = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirBackupFolderName}{Path.DirectorySeparatorChar}{AppConstants.FhirBackupOldFolderName}";
        Directory.CreateDirectory(pathToBackupFiles);

        var backupFileName =
            $@"{pathToBackupFiles}{Path.DirectorySeparatorChar}old-{AppConstants.FhirServersFileName}-{DateTime.Now.ToString("yyyyMMdd")}.{AppConstants.FhirServersFileExtension}";

        var count = 1;
        while (File.Exists(backupFileName))
        {
            backupFileName =
                $@"{pathToBackupFiles}{Path.DirectorySeparatorChar}old-{AppConstants.FhirServersFileName}-{DateTime.Now.ToString("yyyyMMdd")}({count}).{AppConstants.FhirServersFileExtension}";
            count++;
        }

        File.Copy(pathToFile, backupFileName);
    }
}
