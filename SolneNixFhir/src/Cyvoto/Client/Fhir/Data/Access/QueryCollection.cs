/*
 * Holds the saved queries as one flat list of tree nodes, which starts empty.
 */
namespace Cyvoto.Client.Fhir.Data.Access;
public class QueryCollection
{
    public QueryCollection()
    {
        SavedQueries = new List<QueryCollectionNode>();
    }

    public List<QueryCollectionNode> SavedQueries { get; set; }
}
