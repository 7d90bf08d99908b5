/*
 * Keeps a tree of saved queries and folders as a flat list of nodes, where each node points to its
 * parent through ParentId and Guid.Empty marks the root level. Siblings are ordered by a
 * zero-based Position. Every public operation first loads the whole collection through
 * ReadQueryCollection, which moves nodes with a missing parent to the root and saves that repair.
 * The operation then changes nodes in memory and writes the whole collection back. Add, delete,
 * move and duplicate shift neighbouring positions to keep siblings numbered in sequence, and
 * EnsureNodesPositionOnStart renumbers every level.
 */
using SolneNix.Common.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Logic;

namespace Cyvoto.Client.Services.Services
{
    /// <summary>
    /// implement queries read, save, edit, add, and delete
    /// </summary>
    public class QueryCollectionService : IQueryCollectionService
    {
        /// <summary>
        /// Sole storage for the tree; the service keeps no collection of its own, so each public
        /// call reads a fresh copy and writes its changes back before returning.
        /// </summary>
        private readonly QueryCollectionFileHelper _fileHelper;

        public QueryCollectionService(QueryCollectionFileHelper fileHelper)
        {
            _fileHelper = fileHelper;
        }

        /// <summary>
        /// Read queries from a file
        /// </summary>
        /// <returns>query collection object</returns>
        public QueryCollection ReadQueryCollection()
        {
            QueryCollection collection = _fileHelper.Read();

            // NodesHaveValidParent resets orphaned nodes to the root in place, so the returned
            // list holds the same objects. The repaired collection is written only when at least
            // one node was changed, which lets later reads skip the repair.
            if (!NodesHaveValidParent(collection.SavedQueries, out List<QueryCollectionNode> queryCollectionNodes))
            {
                collection.SavedQueries = queryCollectionNodes;
                _fileHelper.Write(collection);
            }

            return collection;
        }

        /// <summary>
        /// add a new node to a collection
        /// </summary>
        /// <param name="parentId">parent node Id</param>
        /// <param name="nodeType">node type (folder or query)</param>
        /// <returns>a new node or null</returns>
        public QueryCollectionNode? AddNode(Guid? parentId, QueryTreeNodeType nodeType)
        {
            QueryCollection collection = ReadQueryCollection();

            // A null parentId matches no node, because comparing a Guid with a null Guid? is
            // false, so a null id falls through to the root case. A non-null id that is not found
            // returns null without writing anything.
            QueryCollectionNode? parentNode = collection.SavedQueries.FirstOrDefault(node => node.Id == parentId);
            if (parentNode != null)
            {
                parentNode.Expanded = true;
            }
            else
            {
                if (parentId != null)
                {
                    return null;
                }
            }

            // Clears edit mode on every existing node so that the node created below is the only
            // one left in edit mode.
            collection.SavedQueries.ForEach(x => { x.IsEdit = false; });

            // Guid.Empty is the root marker used for ParentId throughout the service.
            var newNodeParentNodeId = parentId ?? Guid.Empty;

            var positions = collection.SavedQueries.Where(query => query.ParentId == newNodeParentNodeId);
            // The new node goes after the last sibling. For example, siblings at 0, 1 and 2 give a
            // maximum of 2, so the new node is placed at 3. With no siblings the start is -1, so
            // the new node is placed at 0.
            var startNodePosition = positions.Any() ? positions.Max(node => node.Position) : -1;

            // The new node starts with an empty name and IsEdit set; EditNode later sets its name
            // and turns IsEdit off.
            var savedQueryNode = new QueryCollectionNode
            {
                Id = Guid.NewGuid(),
                ParentId = newNodeParentNodeId,
                NodeType = nodeType,
                DateCreated = DateTime.UtcNow,
                DateModified = DateTime.UtcNow,
                Expanded = false,
                Name = string.Empty,
                IsEdit = true,
                Position = startNodePosition + 1
            };

            collection.SavedQueries.Add(savedQueryNode);
            _fileHelper.Write(collection);

            return savedQueryNode;
        }

        /// <summary>
        /// edit existing query node
        /// </summary>
        /// <param name="node">query node to edit</param>
        /// <returns>true - if edited, false - otherwise</returns>
        public bool EditNode(QueryCollectionNode node)
        {
            QueryCollection collection = ReadQueryCollection();
            // ParentId and Position are copied as given. Unlike ChangeNodePosition, this does not
            // renumber siblings, so the caller must supply values that fit the current tree.
            QueryCollectionNode? editedNode = collection.SavedQueries.FirstOrDefault(n => n.Id == node.Id);
            if (editedNode != null)
            {
                editedNode.ParentId = node.ParentId;
                // A null name is stored as an empty string.
                editedNode.Name = node.Name ?? string.Empty;
                editedNode.Position = node.Position;
                editedNode.DateModified = DateTime.UtcNow;
                editedNode.Note = node.Note;

                // NodeType is never taken from the argument. QueryString and ServerId are copied
                // only onto query nodes, so folders keep whatever they already had.
                if (editedNode.NodeType == QueryTreeNodeType.Query)
                {
                    editedNode.QueryString = node.QueryString;
                    editedNode.ServerId = node.ServerId;                    
                }

                // A successful edit always ends edit mode for this node. An unknown id returns
                // false without writing.
                editedNode.IsEdit = false;
                _fileHelper.Write(collection);
                return true;
            }

            return false;
        }

        /// <summary>
        /// delete node from tree
        /// </summary>
        /// <param name="nodeId">query tree node</param>
        public void DeleteNode(Guid nodeId)
        {
            QueryCollection collection = ReadQueryCollection();
            var foundedNode = collection.SavedQueries.FirstOrDefault(node => node.Id == nodeId);
            if (foundedNode != null)
            {
                // Collects the ids of all descendants, not only direct children, so the whole
                // subtree is removed along with the node.
                List<Guid> allChildrenNodes = FindAllChildrenNodesIds(collection, foundedNode.Id);

                if (allChildrenNodes.Any())
                {
                    collection.SavedQueries.RemoveAll(n => allChildrenNodes.Contains(n.Id));
                }

                // Closes the gap the deleted node leaves among its siblings. For example, with
                // siblings at 0, 1, 2 and 3, deleting position 1 changes 2 to 1 and 3 to 2.
                foreach (var node in collection.SavedQueries.Where(query =>
                     query.ParentId == foundedNode.ParentId).OrderBy(node => node.Position))
                {
                    if (node.Position > foundedNode.Position)
                    {
                        node.Position--;
                    }
                }

                // The node is removed only after its Position has been used to shift its siblings.
                collection.SavedQueries.Remove(foundedNode);
            }

            // The collection is written even when the id is not found, which still saves any
            // orphan repair made during the read.
            _fileHelper.Write(collection);
        }

        /// <summary>
        /// change expand state for a node
        /// </summary>
        /// <param name="nodeId">query tree node</param>
        /// <param name="isExpanded">expand state</param>
        public void ChangeNodeExpandState(Guid nodeId, bool isExpanded)
        {
            QueryCollection collection = ReadQueryCollection();
            var foundedNode = collection.SavedQueries.FirstOrDefault(node => node.Id == nodeId);
            if (foundedNode != null)
            {
                foundedNode.Expanded = isExpanded;
            }
            // The write happens whether or not the node was found.
            _fileHelper.Write(collection);
        }

        /// <summary>
        /// change edit state for a node
        /// </summary>
        /// <param name="nodeId">query tree node</param>
        /// <param name="isEdit">edit state</param>
        /// <returns>bool result</returns>
        public bool ChangeNodeEditState(Guid? nodeId, bool isEdit)
        {
            QueryCollection collection = ReadQueryCollection();
            var result = false;
            // Every node except the matching one is taken out of edit mode. A null nodeId matches
            // nothing, so all nodes are cleared and the result stays false.
            foreach (var node in collection.SavedQueries)
            {
                if (node.Id == nodeId)
                {
                    node.IsEdit = isEdit;
                    result = true;
                }
                else
                {
                    node.IsEdit = false;
                }
            }
            
            // Changes are saved only when the node was found. Otherwise the clearing done above is
            // discarded and false is returned.
            if (result)
            {
                _fileHelper.Write(collection);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Find all children nodes ids recursively
        /// </summary>
        /// <param name="collection">query collection object</param>
        /// <param name="nodeId">query collection object node Id</param>
        /// <returns>list with sub-nodes ids</returns>
        private List<Guid> FindAllChildrenNodesIds(QueryCollection collection, Guid nodeId)
        {
            List<Guid> subNodesIds = new List<Guid>();

            // The query is lazy, so it is evaluated again both in Any and in the loop below.
            var childrenNodes = collection.SavedQueries.Where(node => node.ParentId == nodeId);
            if (childrenNodes.Any())
            {
                subNodesIds.AddRange(childrenNodes.Select(cn => cn.Id));
            }

            // Direct children are listed before deeper levels. For example, if A has children B
            // and C, and B has child D, the result for A is B, C, D. Recursion depth equals the
            // depth of the subtree.
            foreach (var node in childrenNodes)
            {
                subNodesIds.AddRange(FindAllChildrenNodesIds(collection, node.Id));
            }

            return subNodesIds;
        }

        public void BackupCollectionFile()
        {
            // backup files to a separate folder
            var backupFolder = $"{AppConstants.APP_DATA_FOLDER}{Path.DirectorySeparatorChar}{AppConstants.FhirBackupFolderName}";
            // The backup folder is a subfolder of the app data folder. The collection is read
            // through ReadQueryCollection, so the backup holds the repaired version, and it is
            // passed with the saved-queries file name and the backup name template.
            IBackupManager bm = new BackupManager(backupFolder, 10);
            var collection = ReadQueryCollection();
            bm.BackupFile<QueryCollection>(collection, AppConstants.SavedQueriesFileName, AppConstants.FhirBackupFileNameTemplate); 
        }

        /// <summary>
        /// Change node position in a tree
        /// </summary>
        /// <param name="nodeId">node to change position Id</param>
        /// <param name="parentId">the node new parent Id</param>
        /// <param name="position">the node new position</param>
        /// <returns>true if position changed, false - otherwise</returns>
        public bool ChangeNodePosition(Guid nodeId, Guid? parentId, int? position)
        {
            QueryCollection collection = ReadQueryCollection();

            var currentNode = collection.SavedQueries.FirstOrDefault(node => node.Id == nodeId);
            if (currentNode != null)
            {
                // A parent change runs first and appends the node after the new parent's children.
                // A position given in the same call then places it among those new siblings.
                if (parentId != null && parentId != currentNode.ParentId)
                {
                    collection = ChangeNodeParent(currentNode, parentId.Value, collection);
                }               

                if (position != null)
                {
                    collection = ChangeNodePosition(currentNode, position.Value, collection);
                }

                // With neither a parent nor a position given, the node is moved to the end of the
                // root level. A call whose parentId equals the current parent and whose position
                // is null changes nothing but still writes and returns true.
                if (parentId == null && position == null)
                {
                    collection = ChangeNodeParent(currentNode, Guid.Empty, collection);
                }

                _fileHelper.Write(collection);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Update nodes position in a tree on application start
        /// </summary>
        public void EnsureNodesPositionOnStart()
        {
            var collection = ReadQueryCollection();
            // Starts at the root and renumbers each level recursively. The nodes are changed in
            // place, and the same list is returned.
            collection.SavedQueries = EnsureDescendentsCorrectPosition(Guid.Empty, collection.SavedQueries);
            _fileHelper.Write(collection);
        }

        /// <summary>
        /// Duplicate node in a tree
        /// </summary>
        /// <param name="nodeId">duplicated node Id</param>
        /// <param name="cloneDescendents">clone node descendats</param>
        /// <returns>true - duplicate node, false - otherwise</returns>
        public bool DuplicateNode(Guid nodeId, bool cloneDescendents)
        {
            QueryCollection collection = ReadQueryCollection();
            var foundedNode = collection.SavedQueries.FirstOrDefault(node => node.Id == nodeId);
            if (foundedNode != null)
            {                
                // The copy is placed directly after the original, under the same parent, with "
                // Copy" added to the name. It is not in edit mode.
                var newNode = new QueryCollectionNode
                {
                    Id = Guid.NewGuid(),
                    DateCreated = DateTime.Now,
                    DateModified = DateTime.Now,
                    Expanded = false,
                    IsEdit = false,
                    Name = foundedNode.Name + " Copy",
                    ServerId = foundedNode.ServerId,
                    NodeType = foundedNode.NodeType,
                    Note = foundedNode.Note,
                    ParentId = foundedNode.ParentId,
                    Position = foundedNode.Position + 1,
                    QueryString = foundedNode.QueryString
                };

                // This list is built before the copy is added, so it holds the original and its
                // siblings ordered by position.
                var saveQueries = collection.SavedQueries
                    .Where(node => node.ParentId == foundedNode.ParentId)
                    .OrderBy(node => node.Position)
                    .ToList();

                // List index is treated as position, so this assumes siblings are numbered in
                // sequence. For example, with siblings at 0, 1, 2 and 3, duplicating position 1
                // sets index 2 to 3 and index 3 to 4, and the copy takes 2.
                for (int i = foundedNode.Position + 1; i < saveQueries.Count; i++)
                {
                    saveQueries[i].Position = i + 1;
                }

                collection.SavedQueries.Add(newNode);

                if (cloneDescendents)
                {
                    // The subtree is cloned under the copy's new id. The copy itself has no
                    // children yet, so including it in the search list adds nothing extra.
                    List<QueryCollectionNode> clonedNodes = CloneNodeDescendents(foundedNode.Id, newNode.Id, collection.SavedQueries);
                    if (clonedNodes.Any())
                    {
                        collection.SavedQueries.AddRange(clonedNodes);
                    }                    
                }

                _fileHelper.Write(collection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a name that is unique among the children of the given parent, starting from the
        /// enum member name. For example, if "Folder" and "Folder1" already exist, the result is
        /// "Folder2". A null parentNodeId matches no child, so the plain enum name is returned.
        /// </summary>
        private string GetNewNodeName(QueryCollection collection, QueryTreeNodeType nodeType, Guid? parentNodeId)
        {
            var subNodes = collection.SavedQueries.Where(node => node.ParentId == parentNodeId).ToList();

            var nodeName = Enum.GetName(typeof(QueryTreeNodeType), nodeType);
            var newNodeName = nodeName;

            int i = 1;

            while (subNodes.Any(sn => sn.Name == newNodeName))
            {
                newNodeName = nodeName + i.ToString();
                i++;
            }

            return newNodeName;
        }

        /// <summary>
        /// change node parent node
        /// </summary>
        /// <param name="currentNode">node to change parent Id</param>
        /// <param name="newParentId">node new parent Id</param>
        /// <param name="collection">query collection object</param>
        /// <returns>changed query collection object</returns>
        private QueryCollection ChangeNodeParent(QueryCollectionNode currentNode, Guid newParentId, QueryCollection collection)
        {
            if (currentNode != null)
            {
                // Closes the gap at the old parent the same way DeleteNode does, before the node
                // leaves.
                foreach (var node in collection.SavedQueries.Where(node => node.ParentId == currentNode.ParentId).OrderBy(node => node.Position))
                {
                    if (node.Position > currentNode.Position)
                    {
                        node.Position--;
                    }
                }

                var newParentSubNodes = collection.SavedQueries.Where(node => node.ParentId == newParentId)
                    .OrderBy(node => node.Position);
                // The node is appended after the new parent's last child, or at 0 if that parent
                // has no children.
                var setStartPosition = newParentSubNodes.Any() ? newParentSubNodes.Max(node => node.Position) : -1;
                currentNode.ParentId = newParentId;
                currentNode.Position = setStartPosition + 1;

                // When the new parent is an existing node, it is expanded so the moved node is
                // visible.
                var parentNode = collection.SavedQueries.FirstOrDefault(node => node.Id == newParentId);
                if (parentNode != null)
                {
                    parentNode.Expanded = true;
                }
            }

            return collection;
        }

        /// <summary>
        /// change node position
        /// </summary>
        /// <param name="currentNode">node to change position</param>
        /// <param name="newPosition">node new position</param>
        /// <param name="collection">query collection object</param>
        /// <returns>changed query collection object</returns>
        private QueryCollection ChangeNodePosition(QueryCollectionNode currentNode, int newPosition, QueryCollection collection)
        {
            if (currentNode != null)
            {
                // Siblings other than the moved node are renumbered from 0, leaving a gap at
                // newPosition for the node. For example, with A0, B1, C2 and D3, moving B to 2
                // gives A0, C1, B2, D3.
                var subNodesWithNewLocation = collection.SavedQueries
                .Where(node => node.ParentId == currentNode.ParentId
                            && node.Id != currentNode.Id)
                .OrderBy(node => node.Position).ToList();

                int i = 0;
                // If newPosition is at or beyond the sibling count, no gap opens and the node goes
                // after the others. A value past the end leaves a hole that the startup
                // renumbering later closes.
                for (int j = 0; j < subNodesWithNewLocation.Count(); j++)
                {
                    if (j == newPosition)
                    {
                        i = 1;
                    }
                    subNodesWithNewLocation[j].Position = j + i;
                }
                currentNode.Position = newPosition;
            }

            return collection;
        }

        /// <summary>
        /// Update descendents position recursively with possible space position errors
        /// </summary>
        /// <param name="nodeId">node with descendents to validate and fix Id</param>
        /// <param name="nodes">all queries on current level</param>
        /// <returns>descentens with correct position</returns>
        private List<QueryCollectionNode> EnsureDescendentsCorrectPosition(Guid nodeId, List<QueryCollectionNode> nodes)
        {
            var descendents = nodes.Where(node => node.ParentId == nodeId);

            if (!descendents.Any())
            {
                return nodes;
            }

            var sortedDescendents = descendents.OrderBy(node => node.Position).ToList();
            var sortedDescendentsPositions = sortedDescendents.Select(node => node.Position).ToList();

            // A level is renumbered only when its sorted positions are not exactly 0 to n-1. For
            // example, 0, 2, 2, 5 becomes 0, 1, 2, 3. Nodes with equal positions keep their list
            // order because OrderBy is stable.
            if (!sortedDescendentsPositions.SequenceEqual(Enumerable.Range(0, sortedDescendentsPositions.Count)))
            {
                for (int i = 0; i < sortedDescendents.Count(); i++)
                {
                    sortedDescendents[i].Position = i;
                }
            }

            // Each child's subtree is checked after its own level has been fixed.
            foreach (var node in sortedDescendents)
            {
                nodes = EnsureDescendentsCorrectPosition(node.Id, nodes);
            }

            return nodes;
        }

        /// <summary>
        /// Clone node descendents recursively
        /// </summary>
        /// <param name="nodeId">node to clone descendents Id</param>
        /// <param name="newParentId">cloned node with descendents new parent Id</param>
        /// <param name="nodes">all queries on current level</param>
        /// <returns>list with clonned descendents</returns>
        private List<QueryCollectionNode> CloneNodeDescendents(Guid nodeId, Guid newParentId, List<QueryCollectionNode> nodes)
        {            
            var foundedNode = nodes.FirstOrDefault(node => node.Id == nodeId);
            List<QueryCollectionNode> destinationNodes = new List<QueryCollectionNode>();
            if (foundedNode != null)
            {
                // Only direct children are cloned here; each clone's own subtree comes from the
                // recursive call below.
                var descendents = nodes.Where(node => node.ParentId == foundedNode.Id).ToList();

                foreach (var node in descendents)
                {
                    // The clone keeps the source's Position, Expanded state and content, but gets
                    // a new id and points to the cloned parent.
                    var newNode = new QueryCollectionNode
                    {
                        Id = Guid.NewGuid(),
                        DateCreated = DateTime.Now,
                        DateModified = DateTime.Now,
                        Expanded = node.Expanded,
                        IsEdit = false,
                        Name = node.Name,
                        ServerId = node.ServerId,
                        NodeType = node.NodeType,
                        Note = node.Note,
                        ParentId = newParentId,
                        Position = node.Position,
                        QueryString = node.QueryString
                    };

                    destinationNodes.Add(newNode);

                    // The clone's new id is passed as the parent, so the copied subtree links to
                    // the copies, not to the originals.
                    var newSubNodes = CloneNodeDescendents(node.Id, newNode.Id, nodes);

                    if (newSubNodes != null && newSubNodes.Any())
                    {
                        destinationNodes.AddRange(newSubNodes);
                    }                    
                }
            }

            return destinationNodes;
        }

        /// <summary>
        /// The function checks that all nodes have a valid parent (parent node exist in list or empty)
        /// </summary>
        /// <param name="nodes">nodes toc heck</param>
        /// <param name="nodesWithValidParent">nodes with vali parent</param>
        private bool NodesHaveValidParent(List<QueryCollectionNode> nodes, out List<QueryCollectionNode> nodesWithValidParent)
        {
            bool valid = true;
            nodesWithValidParent = new List<QueryCollectionNode>();

            foreach (var node in nodes)
            {
                // A node whose parent id matches no node in the list is moved to the root in
                // place. It keeps its old Position, which may clash with root nodes until the
                // startup renumbering runs. Every node is added to the output in its original
                // order, and the method returns false if any node was reset.
                if (node.ParentId != Guid.Empty && !nodes.Any(parentNode => parentNode.Id == node.ParentId))
                {
                    node.ParentId = Guid.Empty;
                    valid = false;
                }

                nodesWithValidParent.Add(node);
            }

            return valid;
        }
    }
}
