/*
 * Contract for app-level work: saved servers, categories and connections, and settings such as the
 * active tab, the last query and the left panel. It also covers version expiry and the optional
 * call home. Program calls EnsureCorrectSavedQueryFileContent, GetAppState and CallHomeIfRequired
 * once at start-up. ServerCategoryController reads the server and category lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolneNix.Services.Models;
using Cyvoto.Client.Services.Models;
using FhirServer = SolneNix.Fhir.Data.Access.FhirServer;
using FhirServerCategory = Cyvoto.Client.Fhir.Data.Access.FhirServerCategory;

namespace SolneNix.Services
{
    public interface IAppService
    {
        Task<CallHomeResult> CallHomeIfRequired();
        List<FhirServer> GetServerListFromFile();
        List<FhirServerCategory> GetServerCategoryListFromFile();
        void AddNewServer(string server);
        void ConnectToServer(FhirServer server);
        void DeleteServer(string serverId);
        void UpdateServer(string server);
        Guid GetActiveTab();
        void SetActiveTab(Guid activeTabId);
        string GetLastQueryResource();
        void SetLastQueryResource(string query);
        bool IsCurrentVersionExpired();
        AppState GetAppState();
        void SetLeftPanelActiveTabIndex(int leftPanelTabIndex);
        Task SetLastPage(string lastPage);
        void EnsureCorrectSavedQueryFileContent();
    }
}
