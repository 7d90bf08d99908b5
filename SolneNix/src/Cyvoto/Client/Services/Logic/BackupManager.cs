using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using SolneNix.Fhir.Data.Helpers;

namespace Cyvoto.Client.Services.Logic
{
    public interface IBackupManager
    {
        void BackupFile<T>(T data, string fileName, string template, string pattern = null, bool encrypt = false);
    }

    /// <summary>
    /// Writes dated backups of the program's files to a folder, keeping the newest ones of each file.
    /// </summary>
    public class BackupManager : IBackupManager
    {
        private readonly string _folder;
        private readonly int _keep;

        public BackupManager(string folder, int keep)
        {
            _folder = folder;
            _keep = keep;
        }

        /// <summary>
        /// Writes data as JSON to a file named by the template from the file name and the time, then
        /// deletes the oldest backups matching the pattern beyond the number kept. Without a pattern,
        /// the template with any time is used.
        /// </summary>
        public void BackupFile<T>(T data, string fileName, string template, string pattern = null, bool encrypt = false)
        {
            Directory.CreateDirectory(_folder);
            var content = JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(Path.Combine(_folder, string.Format(template, fileName, DateTime.Now)),
                encrypt ? new Encryptor().Encrypt(content) : content);

            var backups = Directory.GetFiles(_folder, string.Format(pattern ?? template, fileName, "*"))
                .OrderByDescending(File.GetLastWriteTimeUtc).ThenByDescending(f => f);
            foreach (var old in backups.Skip(_keep))
            {
                File.Delete(old);
            }
        }
    }
}
