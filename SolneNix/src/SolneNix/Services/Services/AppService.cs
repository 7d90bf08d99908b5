/*
 * Coordinates app-level tasks for the UI: a once-a-day call-home and version check, server list
 * management, persisted UI settings and startup backups. CallHomeIfRequired works from a
 * three-line file in the app data folder that holds an install guid, the last call time and a
 * version string. It posts usage data, fetches the latest version JSON, then sets the expiration
 * flag and backs up the server and query collection files. Server reads, connects, deletes and
 * updates go through IServerManager, while AddNewServer edits the list through ServerHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;
using RestSharp;
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Services.Models;
using Cyvoto.Client.Services.Logic;
using Cyvoto.Client.Services.Models;
using Cyvoto.Client.Services.Services;
using FhirServer = SolneNix.Fhir.Data.Access.FhirServer;
using FhirServerCategory = Cyvoto.Client.Fhir.Data.Access.FhirServerCategory;

namespace SolneNix.Services.Services
{
    public class AppService : IAppService
    {
        /// <summary>
        /// Prefixes for the second and third lines of the call-home file; values are read by
        /// removing the prefix and trimming.
        /// </summary>
        private const string ParamLastCall = "LastCall=";
        private const string ParamLastVersionUpdate = "LastVersionUpdate=";

        private readonly IServerManager _serverManager;
        private readonly IQueryCollectionService _queryCollectionService;

        public AppService(IServerManager serverManager, IQueryCollectionService queryCollectionService)
        {
            _serverManager = serverManager;
            _queryCollectionService = queryCollectionService;
        }

        /// <summary>
        /// Does not throw: an exception is logged and a default result with ShowResult false is
        /// returned, and only a newer version produces a result to show.
        /// </summary>
        public async Task<CallHomeResult> CallHomeIfRequired()
        {
            try
            {
                if (!Directory.Exists(AppConstants.APP_DATA_FOLDER))
                {
                    Directory.CreateDirectory(AppConstants.APP_DATA_FOLDER);
                }

                var file = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.CallHomeFile}";
                var callHome = true;
                var newsCallHome = true;
                // A fresh guid is used unless the file has at least two lines, in which case the
                // first line is kept as the identifier.
                var guid = Guid.NewGuid().ToString();
                // Replaced only by a third line that starts with the LastVersionUpdate= prefix.
                var lastVersionUpdate = AppConstants.Version;

                if (File.Exists(file))
                {
                    var lines = Utilities.LoadFile(file);

                    if (lines.Count() > 1)
                    {
                        guid = lines[0].Trim();

                        if (lines[1].StartsWith(ParamLastCall))
                        {
                            var lastCall = lines[1].Remove(0, ParamLastCall.Length).Trim();

                            try
                            {
                                // Example: a last call at 10:00 UTC yesterday with now at 09:00
                                // UTC gives 10:00 today, which is later than now, so both flags go
                                // false. A timestamp that fails to parse is swallowed and the call
                                // stays enabled.
                                if (DateTime.Parse(lastCall).AddDays(1) > DateTime.UtcNow)
                                {
                                    newsCallHome = false;
                                    callHome = false;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    if (lines.Count() > 2 && lines[2].StartsWith(ParamLastVersionUpdate))
                    {
                        lastVersionUpdate = lines[2].Remove(0, ParamLastVersionUpdate.Length).Trim();
                    }
                }

                // The call time is recorded before any network request, so the day-long wait
                // applies even if the requests below fail.
                if (callHome)
                {
                    Utilities.WriteFile(new List<string>
                    {
                        guid,
                        $"{ParamLastCall}{DateTime.UtcNow.ToString()}",
                        $"{ParamLastVersionUpdate}{lastVersionUpdate}"
                    }, file);
                }

                if (newsCallHome)
                {
                    // Country is filled with the local time zone's standard name, and any platform
                    // other than Windows is reported as Mac.
                    var apiData = new OpenModel
                    {
                        Value = guid,
                        Country = TimeZoneInfo.Local.StandardName,
                        Version = AppConstants.Version,
                        OS = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows" : "Mac"
                    };
                    var client = new RestClient(AppConstants.CallHomeEndpoint);

                    var request = new RestRequest(AppConstants.CallHomeEndpointMethod, Method.Get)
                        .AddJsonBody(apiData, "application/json");

                    request.AddHeader("X-API-Key", AppConstants.CallHomeKey);
                    request.AddHeader("Content-Type", "application/json");

                    var response = await client.ExecutePostAsync(request);
                    Utilities.WriteToDebugLogFile($"ch action: {response.StatusCode}");

                    var clientCurrentVersion = new RestClient("https://versions.example/");
                    request = new RestRequest("cyvoto-client-version.json");
                    response = await clientCurrentVersion.ExecuteGetAsync(request);

                    // An empty body skips the comparison; JSON that fails to deserialize lands in
                    // the outer catch, which also skips the expiration check and backups.
                    if (!string.IsNullOrEmpty(response.Content))
                    {
                        var latestVersion = JsonSerializer.Deserialize<LatestVersion>(response.Content);

                        // When IsVersionGreater reports true, the file records the fetched version
                        // and the method returns early, so the code below does not run on this
                        // call.
                        if (AppConstants.Version.IsVersionGreater(latestVersion.CurrentVersion))
                        {
                            Utilities.WriteFile(new List<string>
                            {
                                guid,
                                $"{ParamLastCall}{DateTime.UtcNow.ToString()}",
                                $"{ParamLastVersionUpdate}{latestVersion.CurrentVersion}"
                            }, file);

                            Utilities.WriteToDebugLogFile("New Version");

                            return new CallHomeResult
                            {
                                ShowResult = true,
                                ReferUrl = latestVersion.NewsUrl,
                                Message = "There is a newer version of Cyvoto."
                            };
                        }
                    }
                }

                // Called only to set AppFlags.IsVersionExpired; the return value is ignored.
                IsCurrentVersionExpired();

                // The server-list backup runs on a pool thread after 200 ms. The continuation
                // backs up the query collection whether or not that step faulted, and only an
                // exception from the continuation reaches the catch.
                await Task.Run(async () =>
                    {
                        await Task.Delay(200);
                        BackupServerFile();
                    }
                ).ContinueWith(task => { _queryCollectionService.BackupCollectionFile(); });
            }
            catch (Exception e)
            {
                e.WriteToDebugLogFile();
            }

            return new CallHomeResult();
        }

        public List<FhirServer> GetServerListFromFile()
        {
            return _serverManager.GetServers();
        }

        public List<FhirServerCategory> GetServerCategoryListFromFile()
        {
            return _serverManager.GetServerCategories();
        }

        public void AddNewServer(string server)
        {
            var servers = ServerHelper.LoadFhirServers();

            // URLs are compared case-insensitively through ToLower; a URL already in the list
            // leaves the file and every active flag unchanged.
            if (!servers.Any(a => a.Url.ToLower() == server.ToLower()))
            {
                // The new server becomes the only active one and is placed first before the list
                // is written back.
                servers.ForEach(a => { a.CurrentlyActive = false; });

                var resource = new FhirServer
                {
                    Url = server,
                    CurrentlyActive = true
                };

                servers.Insert(0, resource);
                ServerHelper.WriteFhirServersConnectionDetails(servers);
            }
        }

        public void ConnectToServer(FhirServer server)
        {
            _serverManager.ConnectToServer(server);
        }

        public void DeleteServer(string serverId)
        {
            _serverManager.DeleteServer(serverId);
        }

        public void UpdateServer(string server)
        {
            _serverManager.UpdateServer(server);
        }

        public Guid GetActiveTab()
        {
            return SettingsHelper.GetSettings().ActiveTab;
        }

        public void SetActiveTab(Guid activeTabId)
        {
            // Save errors are logged and swallowed here and in SetLastQueryResource, while
            // SetLeftPanelActiveTabIndex and SetLastPage do not catch.
            try
            {
                SettingsHelper.SetActiveTab(activeTabId);
            }
            catch (Exception e)
            {
                e.WriteToDebugLogFile();
            }
        }

        private void BackupServerFile()
        {
            // Backs up the server list from IServerManager into the FHIR backup folder under the
            // app data folder.
            IBackupManager backupManager = new BackupManager($"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirBackupFolderName}", 10);

            backupManager.BackupFile(GetServerListFromFile(), AppConstants.FhirServersFileName, AppConstants.FhirBackupFileNameTemplate, AppConstants.FhirBackupFileNamePattern, true);
        }

        public string GetLastQueryResource()
        {
            var lastQueryResource = SettingsHelper.GetSettings().LastQueryResource;
            // An unset value comes back as an empty string, never null.
            return lastQueryResource ?? string.Empty;
        }

        public void SetLastQueryResource(string query)
        {
            try
            {
                SettingsHelper.SetLastQueryResource(query);
            }
            catch (Exception e)
            {
                e.WriteToDebugLogFile();
            }
        }

        public bool IsCurrentVersionExpired()
        {
            // Compares local time with BetaReleaseExipration. This method only ever sets the flag
            // to true, so it stays true once set.
            if (DateTime.Now > AppConstants.BetaReleaseExipration)
            {
                AppFlags.IsVersionExpired = true;
            }

            return AppFlags.IsVersionExpired;
        }

        public AppState GetAppState()
        {
            var settings = SettingsHelper.GetSettings();

            return new AppState
            {
                LastPageUrl = settings.LastPageUrl,
                LeftPanelIndex = settings.LeftPanelActiveTabIndex
            };
        }

        public void SetLeftPanelActiveTabIndex(int leftPanelTabIndex)
        {
            SettingsHelper.SetLeftPanelActiveTabIndex(leftPanelTabIndex);
        }

        public async Task SetLastPage(string lastPage)
        {
            // The settings write runs on a pool thread after a 50 ms delay, and callers awaiting
            // this method wait for both.
            await Task.Run(async () =>
                {
                    await Task.Delay(50);
                    SettingsHelper.SetLastPage(lastPage);
                }
            );
        }

        public void EnsureCorrectSavedQueryFileContent()
        {
            _queryCollectionService.EnsureNodesPositionOnStart();
        }
    }
}
