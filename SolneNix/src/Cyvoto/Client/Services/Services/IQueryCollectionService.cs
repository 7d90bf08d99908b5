/*
 * Contract for reading and changing the saved-query tree. QueryCollectionController turns each
 * bool result into either the refreshed tree or a 400 answer, and treats a null from AddNode as a
 * failure.
 */
using System;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Access;

namespace Cyvoto.Client.Services.Services
{
    public interface IQueryCollectionService
    {
        QueryCollection ReadQueryCollection();
        QueryCollectionNode? AddNode(Guid? parentId, QueryTreeNodeType nodeType);
        bool EditNode(QueryCollectionNode node);
        void DeleteNode(Guid nodeId);
        void ChangeNodeExpandState(Guid nodeId, bool isExpanded);
        bool ChangeNodeEditState(Guid? nodeId, bool isEdit);
        void BackupCollectionFile();
        bool ChangeNodePosition(Guid nodeId, Guid? parentId, int? position);
        void EnsureNodesPositionOnStart();
        bool DuplicateNode(Guid nodeId, bool cloneDescendents);
    }
}
