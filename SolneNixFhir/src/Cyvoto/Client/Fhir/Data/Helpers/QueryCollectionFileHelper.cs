/*
 * Loads and saves the saved-query collection as JSON in one fixed file under the app data folder,
 * encrypted by default. Read first makes sure the folder and file exist, seeding a new file with
 * an empty collection through Write, and then decrypts and deserializes. Write serializes and
 * overwrites the whole file. The same path is built in all three methods, so any change to it must
 * be made in each.
 */
using System.Text.Json;
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Common.Exceptions;

namespace Cyvoto.Client.Fhir.Data.Helpers;
public class QueryCollectionFileHelper
{
    /// <summary>
    /// An empty file or empty decrypted text gives an empty collection, and so does JSON null.
    /// </summary>
    public QueryCollection Read(bool encryptFile = true)
    {
        var filePath = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFolderName}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFileName}.{AppConstants.SavedQueriesFileExtension}";

        var collection = new QueryCollection();

        // Runs outside the try, so errors while creating the directory or file reach the caller
        // unwrapped.
        EnsureFileExist();

        try
        {
            var data = Utilities.LoadFileToString(filePath);
            var value = encryptFile ? new Encryptor().Decrypt(data) : data;

            if (!string.IsNullOrEmpty(value))
            {
                collection = JsonSerializer.Deserialize<QueryCollection>(value, new JsonSerializerOptions {WriteIndented = true}) ?? new QueryCollection();
            }
        }
        catch (Exception ex)
        {
            // Read and decryption errors and bad JSON are logged with their stack trace, then
            // rethrown as InvalidFileContentException carrying only the message.
            Utilities.WriteToDebugLogFile(ex.Message);
            Utilities.WriteToDebugLogFile(ex.StackTrace);
            throw new InvalidFileContentException(ex.Message);
        }


        return collection;
    }

    /// <summary>
    /// Overwrites the file in full; the encryptFile value here must match the one later passed to
    /// Read.
    /// </summary>
    public void Write(QueryCollection collection, bool encryptFile = true)
    {
        var filePath = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFolderName}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFileName}.{AppConstants.SavedQueriesFileExtension}";

        var data = JsonSerializer.Serialize(collection, new JsonSerializerOptions {WriteIndented = true});
        var value = encryptFile ? new Encryptor().Encrypt(data) : data;

        File.WriteAllText(filePath, value);
    }

    private void EnsureFileExist()
    {
        //Ensure file directory exists
        var directory = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFolderName}";
        var filePath = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFolderName}{Path.DirectorySeparatorChar}{AppConstants.SavedQueriesFileName}.{AppConstants.SavedQueriesFileExtension}";

        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        if (!File.Exists(filePath))
        {
            // The new file is closed at once so that Write can open it again.
            File.Create(filePath).Dispose();
            // Seeds the file using the default encryption setting.
            Write(new QueryCollection());
        }
    }
}
