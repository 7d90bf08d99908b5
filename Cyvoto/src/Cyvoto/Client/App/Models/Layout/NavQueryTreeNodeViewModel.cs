/*
 * View model for one node of the saved-query tree, filled field for field from the saved query
 * collection by NavLayoutHelper.RefreshQueryTree; ParentId and ServerId are nullable, so a node
 * may lack either.
 */
using Cyvoto.Client.Common.Enums;

namespace Cyvoto.Client.App.Models.Layout
{
    public class NavQueryTreeNodeViewModel
    {
        public Guid Id { get; set; }
        public Guid? ParentId { get; set; }
        public bool Expanded { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public QueryTreeNodeType NodeType { get; set; }
        public string QueryString { get; set; }
        public Guid? ServerId { get; set; }
        public string Note { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public bool IsEdit { get; set; }
    }
}
