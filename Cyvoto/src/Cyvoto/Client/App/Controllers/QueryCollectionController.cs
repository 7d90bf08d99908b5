/*
 * Exposes the saved-query tree operations as POST actions. Each action forwards to the
 * query-collection service, then answers through one shared helper: the refreshed tree from
 * NavLayoutHelper when the service reports success, or 400 otherwise. DeleteNode and
 * ChangeNodeExpandState get no result from the service, so they always answer with the tree.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Cyvoto.Client.App.Helpers;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Services.Services;

namespace Cyvoto.Client.App.Controllers
{
	/// <summary>
	/// The saved-queries tree's operations. Each answers with the refreshed tree, or 400 when the
	/// operation could not be done.
	/// </summary>
	public class QueryCollectionController : Controller
	{
		private readonly IQueryCollectionService _queryCollectionService;

		public QueryCollectionController(IQueryCollectionService queryCollectionService)
		{
			_queryCollectionService = queryCollectionService;
		}

		[HttpPost]
		public IActionResult AddNode(Guid? parentId, QueryTreeNodeType nodeType)
		{
			// Counts as done when the service returns a node and fails when it returns null.
			return Tree(_queryCollectionService.AddNode(parentId, nodeType) != null);
		}

		[HttpPost]
		public IActionResult EditNode(QueryCollectionNode node)
		{
			return Tree(_queryCollectionService.EditNode(node));
		}

		[HttpPost]
		public IActionResult DeleteNode(Guid nodeId)
		{
			_queryCollectionService.DeleteNode(nodeId);
			return Tree(true);
		}

		[HttpPost]
		public IActionResult ChangeNodeExpandState(Guid nodeId, bool isExpanded)
		{
			_queryCollectionService.ChangeNodeExpandState(nodeId, isExpanded);
			return Tree(true);
		}

		[HttpPost]
		public IActionResult ChangeNodeEditState(Guid? nodeId, bool isEdit)
		{
			return Tree(_queryCollectionService.ChangeNodeEditState(nodeId, isEdit));
		}

		[HttpPost]
		public IActionResult ChangeNodePosition(Guid nodeId, Guid? parentId, int? position)
		{
			// A null parentId or position is passed through unchanged; the service decides what
			// either means.
			return Tree(_queryCollectionService.ChangeNodePosition(nodeId, parentId, position));
		}

		[HttpPost]
		public IActionResult DuplicateNode(Guid nodeId, bool cloneDescendents)
		{
			return Tree(_queryCollectionService.DuplicateNode(nodeId, cloneDescendents));
		}

		private IActionResult Tree(bool done)
		{
			// The tree is rebuilt after the service call, so the response already includes the
			// change just made.
			return done ? Ok(NavLayoutHelper.RefreshQueryTree()) : BadRequest();
		}
	}
}
