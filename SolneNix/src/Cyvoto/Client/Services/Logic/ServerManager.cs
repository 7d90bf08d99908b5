using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;

namespace Cyvoto.Client.Services.Logic
{
    public interface IServerManager
    {
        List<FhirServer> GetServers();
        List<FhirServerCategory> GetServerCategories();
        void ConnectToServer(FhirServer server);
        void ConnectToServer(string serverId);
        void DeleteServer(string serverId);
        void UpdateServer(string server);
    }

    /// <summary>
    /// The saved servers and their categories in the servers file, and the active one of them.
    /// </summary>
    public class ServerManager : IServerManager
    {
        public List<FhirServer> GetServers()
        {
            return ServerHelper.LoadFhirServers();
        }

        public List<FhirServerCategory> GetServerCategories()
        {
            return ServerHelper.LoadFhirServerCategories();
        }

        /// <summary>
        /// Marks the server as the only active one in the file and makes it the active server.
        /// </summary>
        public void ConnectToServer(FhirServer server)
        {
            var servers = ServerHelper.LoadFhirServers();
            servers.ForEach(s => s.CurrentlyActive = s.ID == server.ID);
            ServerHelper.WriteFhirServersConnectionDetails(servers);
            server.CurrentlyActive = true;
            ServerProvider.ActiveServer = server;
        }

        public void ConnectToServer(string serverId)
        {
            var server = ServerHelper.LoadFhirServers().FirstOrDefault(s => s.ID == serverId);
            if (server != null)
            {
                ConnectToServer(server);
            }
        }

        public void DeleteServer(string serverId)
        {
            var servers = ServerHelper.LoadFhirServers();
            servers.RemoveAll(s => s.ID == serverId);
            ServerHelper.WriteFhirServersConnectionDetails(servers);
            if (ServerProvider.ActiveServer?.ID == serverId)
            {
                ServerProvider.ActiveServer = null;
            }
        }

        /// <summary>
        /// Stores the server given as JSON in place of the saved one with its id, or adds it.
        /// </summary>
        public void UpdateServer(string server)
        {
            var updated = JsonSerializer.Deserialize<FhirServer>(server);
            var servers = ServerHelper.LoadFhirServers();
            var index = servers.FindIndex(s => s.ID == updated.ID);
            if (index >= 0)
            {
                servers[index] = updated;
            }
            else
            {
                servers.Add(updated);
            }

            ServerHelper.WriteFhirServersConnectionDetails(servers);
        }
    }
}
