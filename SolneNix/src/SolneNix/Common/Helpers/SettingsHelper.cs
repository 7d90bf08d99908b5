using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SolneNix.Common.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.FhirDataObjects;

namespace SolneNix.Common.Helpers
{
    /// <summary>
    /// The user's settings, kept as JSON in the application data folder.
    /// </summary>
    public class Settings
    {
        public Guid ActiveTab { get; set; }
        public string LastQueryResource { get; set; }
        public string LastPageUrl { get; set; }
        public int LeftPanelActiveTabIndex { get; set; }
        public List<string> RecentResources { get; set; } = new();
        public bool ValidateResources { get; set; }
    }

    public static class SettingsHelper
    {
        private static readonly object FileLock = new();

        private static string SettingsFile => $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}settings.json";

        /// <summary>
        /// The stored settings, or defaults when there are none or they can't be read.
        /// </summary>
        public static Settings GetSettings()
        {
            lock (FileLock)
            {
                try
                {
                    if (File.Exists(SettingsFile))
                    {
                        return JsonSerializer.Deserialize<Settings>(File.ReadAllText(SettingsFile)) ?? new Settings();
                    }
                }
                catch (Exception e)
                {
                    e.WriteToDebugLogFile();
                }

                return new Settings();
            }
        }

        public static void SetActiveTab(Guid activeTab) => Update(s => s.ActiveTab = activeTab);

        public static void SetLastQueryResource(string query) => Update(s => s.LastQueryResource = query);

        public static void SetLastPage(string url) => Update(s => s.LastPageUrl = url);

        public static void SetLeftPanelActiveTabIndex(int index) => Update(s => s.LeftPanelActiveTabIndex = index);

        public static void SetValidationFlag(bool validate) => Update(s => s.ValidateResources = validate);

        /// <summary>
        /// Puts the resource type first among the recent ones, once.
        /// </summary>
        public static void AddRecentResourceToSettings(string resource) => Update(s =>
        {
            s.RecentResources.Remove(resource);
            s.RecentResources.Insert(0, resource);
        });

        private static void Update(Action<Settings> change)
        {
            lock (FileLock)
            {
                var settings = GetSettings();
                change(settings);
                Directory.CreateDirectory(AppConstants.APP_DATA_FOLDER);
                File.WriteAllText(SettingsFile, JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true }));
            }
        }
    }

    /// <summary>
    /// State of the running program.
    /// </summary>
    public static class AppFlags
    {
        public static bool FirstLoadSuccessful { get; set; }
        public static bool IsVersionExpired { get; set; }
    }

    public static class StringHelper
    {
        /// <summary>
        /// Shortens the text to at most maxLength characters, keeping its start and, where it fits,
        /// its last part after the separator, joined by "...".
        /// </summary>
        public static string ShortenString(string value, char separator, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }

            var tail = value.Substring(value.LastIndexOf(separator) + 1);
            if (tail.Length + 4 >= maxLength)
            {
                return value.Substring(0, maxLength - 3) + "...";
            }

            return value.Substring(0, maxLength - tail.Length - 4) + "..." + separator + tail;
        }

        /// <summary>
        /// Whether the other version is newer than this one; text that is not a version never is.
        /// </summary>
        public static bool IsVersionGreater(this string version, string otherVersion)
        {
            return Version.TryParse(version, out var current) && Version.TryParse(otherVersion, out var other) && other > current;
        }
    }

    public static class ResourceTypesHelper
    {
        /// <summary>
        /// The names of the FHIR resource types the data layer can read, in alphabetical order.
        /// </summary>
        public static List<string> AllResourceType()
        {
            return Enum.GetValues<FhirObjectType>()
                .Where(t => FhirDataFactory.GetFhirDataObject(t) != null)
                .Select(t => t.ToString())
                .ToList();
        }
    }
}
