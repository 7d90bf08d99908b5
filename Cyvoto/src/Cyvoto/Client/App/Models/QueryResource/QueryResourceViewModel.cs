/*
 * Page models for running a query against a server: the response, the page state with its server
 * choices and selected tree node, and the query with its server.
 */
using Cyvoto.Client.Fhir.Data.Access;

namespace Cyvoto.Client.App.Models.QueryResource;
public class QueryResourceResponseViewModel
{
    public SolneNix.App.Electron.Models.BaseResourceViewModel Resource { get; set; }
    public SolneNix.App.Electron.Models.BaseResourceViewModel OperationOutcome { get; set; }
    public int ExcludedResourcesCount { get; set; }
}

public class QueryResourceViewModel
{
    public Guid ID { get; set; }
    public QueryResource QueryResource { get; set; }
    public List<QueryResourceServer> AllServers { get; set; }
    public Guid SelectedQueryTreeNodeId { get; set; }
}

public class QueryResource
{ 
    public Guid ID { get; set; }
    public QueryResourceServer Server { get; set; }
    public string Query { get; set; }
}

public class QueryResourceServer
{
    /// <summary>
    /// A string here, while NavQueryTreeNodeViewModel.ServerId is a Guid?, so matching the two
    /// needs a conversion.
    /// </summary>
    public string ServerId { get; set; }
    public string Name { get; set; }
    public string Url { get; set; }

}
