/*
 * One entry in the saved-query tree, linked to its parent through ParentId and ordered by
 * Position, optionally tied to a server, with creation and modification times.
 */
using System.Text.Json.Serialization;
using Cyvoto.Client.Common.Enums;

namespace Cyvoto.Client.Fhir.Data.Access;
public class QueryCollectionNode
{
    public Guid Id { get; set; }
    public Guid? ParentId { get; set; }
    public bool Expanded { get; set; }
    public string Name { get; set; }
    public int Position { get; set; }
    public QueryTreeNodeType NodeType { get; set; }
    //The whole query string
    public string? QueryString { get; set; }
    public Guid? ServerId { get; set; }
    public string Note { get; set; }

    public DateTime DateCreated { get; set; }
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Edit state lives only in memory; System.Text.Json skips it when the collection is written.
    /// </summary>
    [JsonIgnore]
    public bool IsEdit { get; set; }
}
