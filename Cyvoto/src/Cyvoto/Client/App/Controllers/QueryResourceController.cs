/*
 * Serves the resource query screen: it builds the page from the known servers, runs typed or
 * URL-based FHIR queries through the query service, and turns each response into a results grid.
 * The query actions share one pipeline. They find the FHIR type from the URL or the returned data,
 * flatten included resources into the view model, and attach cloned included resources to each row
 * under parent-suffixed keys. They then add pagination, make row keys unique, restore the selected
 * row, and store the page and its operation outcome in ResultsCache. GetIncludedResourcesFromList
 * later reads a cached page by id, so a query action must have added that page first.
 * NewCustomQuery and DefaultQuery clear the cache before starting a new result set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using SolneNix.App.Electron.Cache;
using SolneNix.App.Electron.Models;
using SolneNix.App.Electron.Models.Errors;
using SolneNix.App.Electron.Models.Resources;
using SolneNix.Common.Constants;
using SolneNix.Common.Data;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using SolneNix.Services;
using Cyvoto.Client.App.Helpers;
using Cyvoto.Client.App.Models.Common;
using Cyvoto.Client.App.Models.QueryResource;
using Cyvoto.Client.App.Models.Resources;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Dto.Common;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Services;

namespace Cyvoto.Client.App.Controllers
{
	/// <summary>
	/// MVC controller whose query actions return grid partial views or full pages; failures are
	/// shown through the shared ExceptionError partial, not HTTP error codes.
	/// </summary>
	public class QueryResourceController : Controller
	{
		private readonly IQueryService _queryService;
		private readonly IAppService _appService;
		/// <summary>
		/// Used only when an edited pinned query is saved back to the query collection in
		/// NewCustomQuery.
		/// </summary>
		private readonly IQueryCollectionService _queryCollectionService;
		
		public QueryResourceController(IQueryService queryService, IAppService appService, IQueryCollectionService queryCollectionService)
		{
			_queryService = queryService;
			_appService = appService;
			_queryCollectionService = queryCollectionService;
		}

		/// <summary>
		/// Opens the query page, prefilled from the saved query tree node whose Id equals id; ids
		/// that are not found, or nodes that are not Query nodes, leave the blank model. Expired
		/// versions are redirected to Home first.
		/// </summary>
		public IActionResult Index(Guid? id)
		{
			if (_appService.IsCurrentVersionExpired())
				return RedirectToAction("Index", "Home", new { isVersionExpiredRedirect = true });
			
			var model = GetViewModel();

			if (id.HasValue)
			{
				// RefreshQueryTree may give null, so the ?. leaves node null instead of throwing.
				var node = NavLayoutHelper.RefreshQueryTree()?.FirstOrDefault(queryTreeNode => queryTreeNode.Id == id);

				if (node is {NodeType: QueryTreeNodeType.Query})
				{
					model.QueryResource.Query = node.QueryString;
					// The node holds a Guid server id while the list holds strings, so they are
					// compared through ToString; with no match, Server stays null.
					model.QueryResource.Server = model.AllServers.FirstOrDefault(server =>
						server.ServerId == node.ServerId.ToString());

					model.SelectedQueryTreeNodeId = id.Value;
				}
			}

			// Records the full encoded request URL, including any id, as the last page visited.
			_appService.SetLastPage(Request.GetEncodedUrl());

			return View(model);
		}
		
		/// <summary>
		/// Builds a fresh model with a new random QueryResource id and every server read from the
		/// server list file, mapped to name, id and URL.
		/// </summary>
		public QueryResourceViewModel GetViewModel()
		{
			var servers = _appService
				.GetServerListFromFile().Select(server => new QueryResourceServer
				{
					Name = server.Name,
					ServerId = server.ID,
					Url = server.Url
				})
				.ToList();

			var queryResource = new QueryResource {ID = Guid.NewGuid()};

			var model = new QueryResourceViewModel() {QueryResource = queryResource, AllServers = servers};

			return model;
		}

		/// <summary>
		/// Entry point for a typed query. It rejects empty input and full URLs, trims the text, and
		/// rewrites a pinned query when savedQueryId names one. It then hands off to
		/// QueryServerResource. The cache is cleared first, so earlier results are dropped even
		/// when validation then fails.
		/// </summary>
		[HttpPost]
		public IActionResult NewCustomQuery(string serverId, string? query, FhirObjectType? resourceType,
			ResourceDataGridState resourceDataGridState, int? previousCacheId = null, string direction = null,
			Guid? savedQueryId = null)
		{
			ResultsCache.ClearCache();
			var type = new FhirObjectType();

			if (string.IsNullOrEmpty(query) || query.StartsWith("http", StringComparison.OrdinalIgnoreCase))
			{
				var model = new ExceptionErrorViewModel {Type = PageType.Error };
				model.Messages.Add(new Alert
				{
					Type = AlertType.Error,
					Message = string.IsNullOrEmpty(query) ? "You need to enter a query" : "Select the server from the drop down and begin your query with a resource type." 
				});

				return PartialView("~/Views/Shared/ExceptionError.cshtml", model);
			}

			query = query.Trim();

			// The type is read from the trimmed query against the active server URL, not serverId,
			// and the bool result is ignored; the value passed on replaces the posted
			// resourceType.
			FhirClientHelper.TryGetObjectTypeFromUrl(query, ServerProvider.ActiveServer.Url, out type);

			// If the user editing a pinned query, we need to modify the query string and custom alias of pin in the query collection.
			// It is basically renaming the query in the pin.
			if (savedQueryId != null && savedQueryId != Guid.Empty)
			{
				var queryNode = NavLayoutHelper.QueryTreeNodes?.FirstOrDefault(node => node.Id == savedQueryId);
				if (queryNode != null)
				{
					// A serverId that is not a Guid stores a null ServerId on the node rather than
					// failing.
					Guid? guid = Guid.TryParse(serverId, out var result) ? result : null;
					
					// Keeps the node's id, dates, name, note, type, parent and position as they
					// are and replaces only ServerId and QueryString.
					_queryCollectionService.EditNode(new QueryCollectionNode
					{
						Id = queryNode.Id,
						DateCreated = queryNode.DateCreated,
						DateModified = queryNode.DateModified,
						Expanded = queryNode.Expanded,
						IsEdit = queryNode.IsEdit,
						Name = queryNode.Name,
						NodeType = queryNode.NodeType,
						Note = queryNode.Note,
						ParentId = queryNode.ParentId,
						Position = queryNode.Position,
						ServerId = guid,
						QueryString = query
					});
					
					// Reloads the tree so the navigation shows the edited query before the results
					// render.
					NavLayoutHelper.RefreshQueryTree();
				}
			}

			return QueryServerResource(serverId, query, type, resourceDataGridState, previousCacheId, direction);
		}

		/// <summary>
		/// Runs query against serverId and renders the result grid. If no type can be resolved, it
		/// shows an outcome-only grid when the server returned outcome entries, and a generic
		/// warning otherwise. previousCacheId and direction are paging inputs handed to
		/// PaginationHelper.
		/// </summary>
		[HttpPost]
		public IActionResult QueryServerResource(string serverId, string? query,
			FhirObjectType? resourceType, ResourceDataGridState resourceDataGridState, int? previousCacheId = null,
			string direction = null)
		{
			var response = _queryService.QueryResource(serverId, query, resourceType);

			// Only a first-page request, with neither paging argument, is saved as the last query,
			// so paging does not overwrite it.
			if (previousCacheId is null && direction is null)
			{
				_appService.SetLastQueryResource(query);
			}
			
			FhirObjectType objectType = new FhirObjectType();
			bool hasValidObjectType = false;


			var model = new ResourceDataGridViewModel();
			var outcomeViewModel = ViewModelFactory.GetViewModel(FhirObjectType.OperationOutcome, response.OperationOutcome);
			
			if (outcomeViewModel != null)
			{
				// Outcome rows without a key get a random Guid so each grid row has a key of its
				// own.
				foreach (var dto in outcomeViewModel.Resources)
				{
					if (string.IsNullOrEmpty(dto.Key)) 
						dto.Key = Guid.NewGuid().ToString();
				}
			}
			
			// If no URL can be built from serverId and query, type detection is skipped and only
			// the outcome or error paths below remain.
			if (ServerHelper.TryCreateUrl(serverId, query, out string url))
			{
				hasValidObjectType = FhirClientHelper.TryGetObjectTypeFromUrl(url,
					ServerProvider.ActiveServer.Url, out objectType);

				if (!hasValidObjectType)
				{
					// Fallback that infers the type from the returned resource data when the URL
					// does not reveal it.
					var resourceDtoObjectType = _queryService.GetObjectTypeFromResourceDto(response.Resource);

                    if (resourceDtoObjectType.HasValue)
                    {
						objectType = resourceDtoObjectType.Value;
						hasValidObjectType = true;
                    }
				}

				if (hasValidObjectType)
				{
					BaseResourceViewModel resourceVm = null;
					
					if (query.Contains("_history")) // get clean model with no included resources
					{
						resourceVm = ViewModelFactory.GetViewModel(objectType, response.Resource);
					}
					else
					{
						// Flatten included resources to get query nav working correctly
						var includedResources = response.IncludedResources
							.SelectMany(ir => ir.Entries).ToList();
						
						resourceVm = ViewModelFactory.GetViewModel(objectType, response.Resource,
							includedResources);
					}
					
					// Messages are merged by text only, so an alert whose message text is already
					// present is not added again.
					var queryMessages = response.Resource.Messages;

					foreach (var msg in queryMessages)
					{
						// prevent duplicates
						if (!resourceVm.Messages.Any(a => a.Message == msg.Message))
						{
							resourceVm.Messages.Add(msg);
						}
					}
					
					// add included resources to main Resource
					resourceVm.Resources = resourceVm.Resources.Select(resource =>
					{
						// EntryIncludedResources maps a parent row key to its included resources;
						// rows without an entry are returned unchanged.
						if (resourceVm.EntryIncludedResources != null && resourceVm.EntryIncludedResources.Count > 0)
						{
							var resourceIncludedResources =
								resourceVm.EntryIncludedResources.GetValueOrDefault(resource.Key);

							if (resourceIncludedResources != null)
							{
								var includedResourcesDuplicated =
									resourceIncludedResources.Select(includedResource =>
									{
										// The clone keeps a shared included resource from
										// collecting several suffixes when it belongs to more than
										// one row. For example, a resource keyed "p1" under rows
										// "a" and "b" becomes two copies keyed "p1" + separator +
										// "a" and "p1" + separator + "b".
										var ir = DeepCloneObject(includedResource);

										// give included resource a unique id so duplicates in the selected resource can be differentiated
										ir.Key += AppConstants.ResourceKeyParentSeparator + resource.Key;

										return ir;
									})
									.ToList();

								var resourcesListsGroupedByObjectType =
									includedResourcesDuplicated.GroupBy(eir => eir.FhirObjectType);
								
								// group flattened included resources by fhir type, since all the query results are now flattened and added to main list of resources for the search results nav
								resource.IncludedDtosGroupedByType = resourcesListsGroupedByObjectType
									.Select(group => group.ToList())
									.ToList();
							}
						}

						return resource;
					}).ToList();

					// A missing previousCacheId is passed as -1, the same value then given to the
					// outcome's PreviousCacheId.
					resourceVm = PaginationHelper.AddPagination(url, direction, resourceVm, previousCacheId ?? -1);
					resourceVm.Stats.IsCustomQuery = true;
					outcomeViewModel.PreviousCacheId = -1;

					// make resources unique
					if (query.Contains("_history") || ContainsDuplicates(resourceVm.Resources))
					{
						// A _history result can list one resource id once per version, so each key
						// gets its index appended; e.g. keys "7","7" become "7_0","7_1".
						// Included-resource keys built above keep the unsuffixed parent key.
						for (int i = 0; i < resourceVm.Resources.Count; i++)
						{
							resourceVm.Resources[i].Key = $"{resourceVm.Resources[i].Key}_{i}";
						}
					}
					
					// Highlight selected resource
					if (resourceDataGridState.SelectedResourceKey != null)
					{
						// first check if in top level results
						var resourceSelected = resourceVm.Resources.FirstOrDefault(resource =>
							resource.Key == resourceDataGridState.SelectedResourceKey);

						// then check included resources
						resourceSelected ??= resourceVm.Resources
							.Where(res => res.IncludedDtosGroupedByType != null)
							.SelectMany(res => res.IncludedDtosGroupedByType.SelectMany(g => g))
							.FirstOrDefault(includedResource =>
								includedResource.Key == resourceDataGridState.SelectedResourceKey &&
								(int) includedResource.FhirObjectType == resourceDataGridState.SelectedResourceFhirObjectType);

						// Top-level rows match by key alone, while included rows must also match
						// SelectedResourceFhirObjectType as an int; with no match,
						// SelectedResource is left as the factory set it.
						if (resourceSelected != null)
						{
							resourceVm.SelectedResource = resourceSelected;
						}
					}
					
					model.Resource = resourceVm;

					// An explicit resourceType from the caller overwrites Stats.ResourceType.
					if (resourceType.HasValue)
					{
						model.Resource.Stats.ResourceType = resourceType.Value;
					}

					model.OperationOutcome = outcomeViewModel;

					// Both models are cached so GetIncludedResourcesFromList can find this page
					// later through ResultsCache.Get.
					ResultsCache.Add(resourceVm);
					ResultsCache.Add(outcomeViewModel);
					model.ExcludedResourcesCount = response.ExcludedResourcesCount;

					return PartialView("~/Views/QueryResource/Index/_ResourceDataGrid.cshtml", model);
				}
			}

			// Reached when no URL was built or no type was found; a grid is still shown if the
			// server returned outcome entries.
			if (response?.OperationOutcome?.Entries != null && response.OperationOutcome.Entries.Count > 0)
			{
				// The returned resource data is shown as an OperationOutcome grid in this case.
				var viewModel = new ResourceViewModel(response.Resource, FhirObjectType.OperationOutcome);
				foreach (var msg in response.Resource.Messages)
				{
					// prevent duplicates
					if (!viewModel.Messages.Any(a => a.Message == msg.Message))
					{
						viewModel.Messages.Add(msg);
					}
				}

				outcomeViewModel.PreviousCacheId = -1;
				model.Resource = viewModel; 
				model.OperationOutcome = outcomeViewModel; 
				model.ExcludedResourcesCount = response.ExcludedResourcesCount; 
				
				// Only the outcome model is cached on this path; viewModel is not added.
				ResultsCache.Add(outcomeViewModel);
			
				return PartialView("~/Views/QueryResource/Index/_ResourceDataGrid.cshtml", model);
			}

			// Last fallback when neither a typed result nor outcome entries exist.
			var model2 = new ExceptionErrorViewModel {Type = PageType.Error };
			model2.Messages.Add(new Alert
			{
				Type = AlertType.Warning,
				Message = "Sorry, something went wrong"
			});

			return PartialView("~/Views/Shared/ExceptionError.cshtml", model2);
		}
		
		/// <summary>
		/// Variant of QueryServerResource for a complete URL. It skips server lookup and URL
		/// building, does not clear the cache, and has no outcome-only fallback. isDefaultQuery
		/// turns on the id search, marks stats as not custom and keeps the URL from being saved as
		/// the last query.
		/// </summary>
		[HttpPost]
		public IActionResult QueryResource(string url, FhirObjectType? resourceType,
			ResourceDataGridState resourceDataGridState, int? previousCacheId = null,
			string direction = null, bool isDefaultQuery = false)
		{
			// Trimmed before querying so stray whitespace reaches neither the request nor the
			// saved last query.
			url = url.Trim();
			var response = _queryService.QueryResourceWithUrl(url, resourceType);

			if (previousCacheId is null && direction is null && !isDefaultQuery)
			{
				_appService.SetLastQueryResource(url);
			}

			bool foundObjectType = false;
			var objectType = new FhirObjectType();

			var model = new ResourceDataGridViewModel();
			model.IncludeIdSearch = isDefaultQuery;
			var outcomeViewModel = ViewModelFactory.GetViewModel(FhirObjectType.OperationOutcome, response.OperationOutcome);

			if (outcomeViewModel != null)
			{
				foreach (var dto in outcomeViewModel.Resources)
				{
					if (string.IsNullOrEmpty(dto.Key))
						dto.Key = Guid.NewGuid().ToString();
				}
			}
			
			// url itself is parsed against the active server, since no URL is built here.
			foundObjectType =
				FhirClientHelper.TryGetObjectTypeFromUrl(url,
					ServerProvider.ActiveServer.Url, out objectType);

			if (!foundObjectType)
			{
				var resourceDtoObjectType = _queryService.GetObjectTypeFromResourceDto(response.Resource);

				if (resourceDtoObjectType.HasValue)
				{
					objectType = resourceDtoObjectType.Value;
					foundObjectType = true;
				}
			}

			if (foundObjectType)
			{
				// Flatten included resources to get query nav working correctly
				var includedResources = response.IncludedResources
					.SelectMany(ir => ir.Entries).ToList();

				var resourceVm = ViewModelFactory.GetViewModel(objectType, response.Resource,
					includedResources);
					
				resourceVm.Stats.IsCustomQuery = !isDefaultQuery;
				
				var queryMessages = response.Resource.Messages;

				foreach (var msg in queryMessages)
				{
					// prevent duplicates
					if (!resourceVm.Messages.Any(a => a.Message == msg.Message))
					{
						resourceVm.Messages.Add(msg);
					}
				}

				// Same per-row attachment of cloned, parent-suffixed included resources as in
				// QueryServerResource.
				resourceVm.Resources = resourceVm.Resources.Select(resource =>
				{
					if (resourceVm.EntryIncludedResources != null && resourceVm.EntryIncludedResources.Count > 0)
					{
						var resourceIncludedResources = resourceVm.EntryIncludedResources.GetValueOrDefault(resource.Key);

						if (resourceIncludedResources != null)
						{
							var includedResourcesDuplicated = resourceIncludedResources.Select(includedResource =>
							{
								var ir = DeepCloneObject(includedResource);

								// give included resource a unique id so duplicates in the selected resource can be differentiated
								ir.Key += AppConstants.ResourceKeyParentSeparator + resource.Key;

								return ir;
							}).ToList();

							var resourcesListsGroupedByObjectType =
								includedResourcesDuplicated.GroupBy(eir => eir.FhirObjectType);
							resource.IncludedDtosGroupedByType = resourcesListsGroupedByObjectType
								.Select((group) => group.ToList()).ToList();
						}
					}

					return resource;
				}).ToList();

				resourceVm = PaginationHelper.AddPagination(url, direction, resourceVm, previousCacheId ?? -1);
				outcomeViewModel.PreviousCacheId = -1;
				
				
				// make resources unique
				if (url.Contains("_history") || ExistDuplicateBaseDtoIds(resourceVm.Resources))
				{
					// Here duplicates are found by BaseDto ID rather than object equality; e.g.
					// two rows with ID "5" make every row get its index suffix.
					for (int i = 0; i < resourceVm.Resources.Count; i++)
					{
						resourceVm.Resources[i].Key = $"{resourceVm.Resources[i].Key}_{i}";
					}
				}
				
				// Highlight selected resource
				if (resourceDataGridState.SelectedResourceKey != null)
				{
					// Only top-level rows are searched; a key that matches none sets
					// SelectedResource to null.
					var resourceSelected = resourceVm.Resources.FirstOrDefault(resource =>
						resource.Key == resourceDataGridState.SelectedResourceKey);
					resourceVm.SelectedResource = resourceSelected;
				}
				
				model.Resource = resourceVm;
				model.OperationOutcome = outcomeViewModel;

				ResultsCache.Add(resourceVm);
				ResultsCache.Add(outcomeViewModel);
				model.ExcludedResourcesCount = response.ExcludedResourcesCount;

				return PartialView("~/Views/QueryResource/Index/_ResourceDataGrid.cshtml", model);
			}


			var model2 = new ExceptionErrorViewModel {Type = PageType.Error };
			model2.Messages.Add(new Alert
			{
				Type = AlertType.Warning,
				Message = "Sorry, something went wrong"
			});

			return PartialView("~/Views/Shared/ExceptionError.cshtml", model2);
		}
		
		/// <summary>
		/// Full-page action for a chosen resource type. It clears the cache, fetches the default
		/// listing, and records the type among recent resources. It returns the DefaultQuery view
		/// rather than a partial.
		/// </summary>
		[HttpGet]
		public IActionResult DefaultQuery(FhirObjectType fhirObjectType)
		{
			ResultsCache.ClearCache();
			QueryResourceResponse response = _queryService.QueryDefaultResource(fhirObjectType);
			var model = new ResourceDataGridViewModel();
			model.IncludeIdSearch = true;
			var outcomeViewModel =
				ViewModelFactory.GetViewModel(FhirObjectType.OperationOutcome, response.OperationOutcome);
			var viewModel = ViewModelFactory.GetViewModel(fhirObjectType, response.Resource);
			viewModel.Stats.IsCustomQuery = false;

			var queryMessages = response.Resource.Messages;

			foreach (var msg in queryMessages)
			{
				// prevent duplicates
				if (!viewModel.Messages.Any(a => a.Message == msg.Message))
				{
					viewModel.Messages.Add(msg);
				}
			}

			// Pagination starts from the result's SelfUrl, or an empty string when there is none,
			// with no direction and -1 as the previous cache id; the returned model is not
			// reassigned.
			PaginationHelper.AddPagination(viewModel?.Stats.SelfUrl ?? "", null, viewModel, -1);
			outcomeViewModel.PreviousCacheId = -1;
			model.Resource = viewModel;
			model.OperationOutcome = outcomeViewModel;

			ResultsCache.Add(viewModel);
			ResultsCache.Add(outcomeViewModel);

			SettingsHelper.AddRecentResourceToSettings(fhirObjectType.ToString());
			NavLayoutHelper.RefreshRecentResources();
			model.ExcludedResourcesCount = response.ExcludedResourcesCount;

			// The last page is set to Home/Index from the current scheme and host, not to this
			// action's URL.
			var url = $"{Request.Scheme}://{Request.Host}/Home/Index/";
			_appService.SetLastPage(url);
			
			return View("~/Views/DefaultQuery/Index.cshtml", model);
		}

		/// <summary>
		/// Searches by logical id first and falls back to an identifier search when that finds no
		/// entries. Values containing "|", as in the FHIR system|value token form, skip the id
		/// lookup.
		/// </summary>
		[HttpPost]
		public IActionResult DefaultQueryById(FhirObjectType fhirObjectType, string id, int previousCacheId)
		{
			var response = new QueryResourceResponse();
			if (!id.Contains("|"))
			{
				response = _queryService.QueryResourceById(fhirObjectType, id);
			}

			if (response == null || !response.Resource.Entries.Any())
			{
				response = _queryService.QueryResourceByIdentifier(fhirObjectType, id);
			}
			
			var model = new ResourceDataGridViewModel();
			model.IncludeIdSearch = true;
			var outcomeViewModel =
				ViewModelFactory.GetViewModel(FhirObjectType.OperationOutcome, response.OperationOutcome);
			var viewModel = ViewModelFactory.GetViewModel(fhirObjectType, response.Resource);

			var queryMessages = response.Resource.Messages;

			foreach (var msg in queryMessages)
			{
				// prevent duplicates
				if (!viewModel.Messages.Any(a => a.Message == msg.Message))
				{
					viewModel.Messages.Add(msg);
				}
			}

			// Paged as a forward step from the posted previousCacheId and marked custom, unlike
			// the plain default listing.
			PaginationHelper.AddPagination(viewModel?.Stats.SelfUrl ?? "", direction: "forward", viewModel, previousCacheId);
			outcomeViewModel.PreviousCacheId = -1;
			viewModel.Stats.IsCustomQuery = true;
			model.Resource = viewModel;
			model.OperationOutcome = outcomeViewModel;

			ResultsCache.Add(viewModel);
			ResultsCache.Add(outcomeViewModel);
			model.ExcludedResourcesCount = response.ExcludedResourcesCount;

			return PartialView("~/Views/QueryResource/Index/_ResourceDataGrid.cshtml", model);
		}

		/// <summary>
		/// Shows the included resources of one FHIR type for chosen rows of a page cached earlier
		/// by a query action. concatenatedKeys holds parent-suffixed keys joined by
		/// ResourceKeysSeparator, and fhirObjectType is the enum value as an int.
		/// </summary>
		[HttpPost]
		public IActionResult GetIncludedResourcesFromList(int cacheId, string concatenatedKeys, int fhirObjectType, ResourceDataGridState resourceDataGridState)
		{
			var includedResourcesKeys = concatenatedKeys.Split(AppConstants.ResourceKeysSeparator);
			
			var currentGridFhirObjectType = new FhirObjectType();

			try
			{
				currentGridFhirObjectType = (FhirObjectType)fhirObjectType;
			}
			catch
			{
				return GetGenericErrorPage();
			}

			// A cache id with no entry gives the generic error partial.
			var basePage = ResultsCache.Get(cacheId, false);

			if (basePage is null)
			{
				return GetGenericErrorPage();
			}

			// The cached entry is cast to BaseResourceViewModel, so cacheId must refer to a
			// resource page. Keys match only within the requested type, and Distinct drops
			// repeats.
			var includedResources = ((BaseResourceViewModel) basePage).Resources
				.Where(res => res.IncludedDtosGroupedByType != null)
				.SelectMany(res => res.IncludedDtosGroupedByType
					.SelectMany(ir => ir))
				.Where(res => includedResourcesKeys.Any(irId => irId == res.Key && res.FhirObjectType == currentGridFhirObjectType)).Distinct();

			if (includedResources.Any())
			{
				// The grid type comes from the first match, which equals the requested type
				// because of the filter above.
				var viewModel = ViewModelFactory.GetViewModel(includedResources.First().FhirObjectType,
					new ResourceDto {Entries = includedResources.ToList()});

				// The selection is restored only when the selected type equals this grid's type.
				if (resourceDataGridState.SelectedResourceFhirObjectType == (int) viewModel.ResourceType)
				{
					viewModel.SelectedResource = viewModel.Resources.FirstOrDefault(resource =>
					resource.Key == resourceDataGridState.SelectedResourceKey);
				}

				return PartialView("~/Views/QueryResource/Index/_IncludeResourceDataGrid.cshtml", viewModel);
			}
			else
			{
				return GetGenericErrorPage();
			}
		}
		
		/// <summary>
		/// Returns true at the first item the HashSet already holds, using T's default equality;
		/// empty input gives false.
		/// </summary>
		private bool ContainsDuplicates<T>(IEnumerable<T> enumerable) 
		{
			HashSet<T> set = new();
			foreach (var item in enumerable)
			{
				if (!set.Add(item)) 
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Same early-exit check keyed by ID; a HashSet&lt;string&gt; accepts one null, so two null
		/// IDs count as a duplicate.
		/// </summary>
		private bool ExistDuplicateBaseDtoIds(IEnumerable<BaseDto> enumerable) 
		{
			HashSet<string> set = new();
			foreach (var item in enumerable)
			{
				if (!set.Add(item.ID)) 
					return true;
			}
			return false;
		}

		/// <summary>
		/// Shared warning partial used when the included-resource lookup cannot produce a grid.
		/// </summary>
		private IActionResult GetGenericErrorPage()
		{
			var model = new ExceptionErrorViewModel { Type = PageType.Error };
			model.Messages.Add(new Alert
			{
				Type = AlertType.Warning,
				Message = "Sorry, something went wrong"
			});

			return PartialView("~/Views/Shared/ExceptionError.cshtml", model);
		}

		/// <summary>
		/// Recursive reflection copy that gives each parent row its own included-resource
		/// instances. Nulls, primitives and strings are returned as they are, FHIR Base elements
		/// use DeepCopy, and arrays are copied element by element. Other objects are built through
		/// a parameterless constructor and get every instance field, public or not, copied.
		/// </summary>
		public static T DeepCloneObject<T>(T source)
		{
			if (source == null)
			{
				return source;
			}

			Type type = source.GetType();

			if (type.IsPrimitive || typeof(string) == type)
			{
				return source;
			}

			// FHIR elements keep parsed values that have no parameterless constructor; they copy
			// themselves.
			if (source is Base fhirElement)
			{
				return (T)(object)fhirElement.DeepCopy();
			}

			if (type.IsArray)
			{
				// The element type comes from the array's assembly-qualified name with "[]"
				// removed, e.g. System.Int32[] becomes System.Int32.
				var elementType = Type.GetType(
					type.AssemblyQualifiedName.Replace("[]", string.Empty));
				var array = source as Array;
				var targetArray = Array.CreateInstance(elementType, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					targetArray.SetValue(DeepCloneObject(array.GetValue(i)), i);
				}

				return (T) Convert.ChangeType(targetArray, type);
			}

			// Requires a public parameterless constructor on the runtime type, otherwise
			// Activator.CreateInstance throws.
			var cloneObject = Activator.CreateInstance(type);

			// Walking BaseType up to object is needed because GetFields does not return private
			// fields declared on base classes; null fields are skipped and keep the value the
			// constructor gave them.
			while (type != null && type != typeof(object))
			{
				foreach (var fieldInfo in type.GetFields(System.Reflection.BindingFlags.Instance |
				                                         System.Reflection.BindingFlags.NonPublic |
				                                         System.Reflection.BindingFlags.Public))
				{
					var fieldValue = fieldInfo.GetValue(source);
					if (fieldValue != null)
					{
						fieldInfo.SetValue(cloneObject, DeepCloneObject(fieldValue));
					}
				}

				type = type.BaseType;
			}

			return (T) cloneObject;
		}
	}
}
