/*
 * Serves the pages and AJAX endpoints of an Electron desktop app for browsing FHIR servers. Server
 * definitions and categories are read from files through the app service, and the connected server
 * is held in the static ServerProvider.ActiveServer, which every request shares. Resource actions
 * check for an active server, query through the query service, turn results into view models with
 * ViewModelFactory, and add each rendered model to the static ResultsCache. Later calls find those
 * models again by cache id to reopen pages, paginate and expand a selected resource. Caught
 * exceptions are written to the debug log and shown on the shared ExceptionError view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElectronNET.API;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using SolneNix.App.Electron.Cache;
using SolneNix.App.Electron.Models;
using SolneNix.App.Electron.Models.Errors;
using SolneNix.App.Electron.Models.Resources;
using SolneNix.Common.Constants;
using SolneNix.Common.Data;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using SolneNix.Services;
using Cyvoto.Client.App.Helpers;
using Cyvoto.Client.App.Models;
using Cyvoto.Client.App.Models.Common;
using Cyvoto.Client.Common.Exceptions;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Services;
 
namespace SolneNix_App_Electron.Controllers;
 
public class HomeController : Controller
{
    private readonly IQueryService _queryService;
    private readonly IAppService _appService;
    private readonly IFhirDataService _fhirDataService;
    private readonly IQueryCollectionService _queryCollectionService;
 
    public HomeController(IQueryService queryService, IAppService appService, IFhirDataService fhirDataService,
        IQueryCollectionService queryCollectionService)
    {
        _queryService = queryService;
        _appService = appService;
        _fhirDataService = fhirDataService;
        _queryCollectionService = queryCollectionService;
    }
    
    /// <summary>
    /// No-store caching keeps the browser from reusing an old copy, so each visit re-reads the
    /// server and category files and rebuilds the whole server list.
    /// </summary>
    [ResponseCache(Location = ResponseCacheLocation.None, NoStore = true)]
    public IActionResult Index(bool? isVersionExpiredRedirect)
    {
        AppFlags.FirstLoadSuccessful = true; //used to unblock the blocking message
        var vm = new IndexViewModel();
        var serverListFromFile = _appService.GetServerListFromFile();
        // ensuring non-null audience props
        serverListFromFile.ForEach(a => a.OauthParams = a.OauthParams == null ? new AzureOauth2Params() : a.OauthParams);
        // Both auth parameter objects and the AWS parameters are defaulted like the audience ones,
        // so the views and MapFromDto can read their properties without null checks.
        serverListFromFile.ForEach(a => a.Oauth2Params = a.Oauth2Params == null ? new Oauth2Params() : a.Oauth2Params);
        serverListFromFile.ForEach(a => a.AWSParams= a.AWSParams == null ? new AWSParams() : a.AWSParams);
        
        // The first server flagged CurrentlyActive in the file becomes the shared active server;
        // if none is flagged, ActiveServer keeps whatever value earlier requests left in it.
        var activeServer = serverListFromFile
            .FirstOrDefault(a => a.CurrentlyActive);
        
        if (activeServer != null)
        {
            ServerProvider.ActiveServer = activeServer;
        }
        
        
        vm.ServerList = new ServerListViewModel();
        vm.ServerList.Servers = new List<ServerEditViewModel>();
        var serverCategories = _appService.GetServerCategoryListFromFile();
        vm.AllCategories = serverCategories.Select(c => new CategoryViewModel {Id = c.Id, Name = c.Name}).ToList();
        var defaultCategory = new FhirServerCategory
            {Id = Guid.Empty, Name = AppConstants.DefaultCategoryName};
        // Each server's category list starts with what MapFromDto copied from the server. Every
        // known category not already present is then added unselected, and the default category
        // (Guid.Empty) is added selected if missing. With categories A and B and a server mapped
        // with A, the list ends as A, B (false), Default (true).
        foreach (var item in serverListFromFile)
        {
            var model = new ServerEditViewModel();
            model.MapFromDto(item);
            model.ServerCategories.AddRange(vm.AllCategories.Where(cat => !model.ServerCategories.Any(sc => sc.Item1.Id == cat.Id))
                .Select(category => new Tuple<CategoryViewModel, bool>(new CategoryViewModel
                {
                    Id = category.Id, 
                    Name = category.Name
                }, false)));

            if (!model.ServerCategories.Any(sc => sc.Item1.Id == defaultCategory.Id))
            {
                model.ServerCategories.Add(new Tuple<CategoryViewModel, bool>(new CategoryViewModel
                {
                    Id = defaultCategory.Id, 
                    Name = defaultCategory.Name
                }, true));
            }

            vm.ServerList.Servers.Add(model);
        }

        // Sorting by name happens after the list is built, so the order of servers in the file has
        // no effect on the display.
        vm.ServerList.Servers = vm.ServerList.Servers.OrderBy(a => a.Name).ToList();
        vm.ServerList.ActiveTab = _appService.GetActiveTab();
        // The new-server form preselects the category whose id matches the saved active tab, and
        // it also always lists the default category as selected.
        vm.NewServer.ServerCategories = serverCategories.Select(category => new Tuple<CategoryViewModel, bool>(
            new CategoryViewModel
            {
                Id = category.Id, 
                Name = category.Name
            }, category.Id == vm.ServerList.ActiveTab)).ToList();
        vm.NewServer.ServerCategories.Add(new Tuple<CategoryViewModel, bool>(new CategoryViewModel
        {
            Id = defaultCategory.Id, 
            Name = defaultCategory.Name
        }, true));

        // Only an invalid saved-queries file is turned into an alert on the page; any other
        // exception from refreshing the query tree escapes this action.
        try
        {
            NavLayoutHelper.RefreshQueryTree();
        }
        catch (InvalidFileContentException)
        {
            vm.Messages.Add(new Alert
            {
                Message = AppConstants.InvalidSavedQueriesFileContentExceptionMessage,
                Type = AlertType.Error
            });
        }

        ResultsCache.Add(vm);

        if (isVersionExpiredRedirect == true)
        {
            vm.IsVersionExpiredRedirect = true;
        }

        // Records the encoded URL of this request as the last page visited.
        _appService.SetLastPage(Request.GetEncodedUrl());
        return View(vm);
    }
    
    /// <summary>
    /// Looks up one resource of the named type by logical id or by identifier and renders it in the
    /// shared resource view.
    /// </summary>
    [HttpGet]
    public IActionResult LookupById(string resource, string search)
    {
        if (ServerProvider.ActiveServer == null)
        {
            return NotConnectedError();
        }

        try
        {
            if (ServerProvider.ActiveServer == null)
            {
                return NotConnectedError();
            }

            // The parse result is ignored. A failed parse leaves the default enum value, and
            // numeric strings also parse. Matching of names is case-sensitive.
            Enum.TryParse(resource, out FhirObjectType fhirObjectType);

            // SearchQuery is rejected along with Unknown because it can't be looked up by id; both
            // get the unsupported-resource page, which is cached like any other page.
            if (fhirObjectType == FhirObjectType.Unknown || fhirObjectType == FhirObjectType.SearchQuery)
            {
                var unknownResourceErrorVm = new UnknownResourceErrorViewModel
                {
                    Resource = resource,
                    Type = PageType.Error,
                };
                unknownResourceErrorVm.Messages.Add(new Alert
                {
                    Type = AlertType.Error,
                    Message = "Resource not supported"
                });
            
                ResultsCache.Add(unknownResourceErrorVm);
            
                return View("~/Views/Shared/UnknownResourceError.cshtml", unknownResourceErrorVm);
            }

            ResourceDto resourceDto = null;
            //Logical Id query
            if (!search.Contains("|"))
            {
                // A search without a pipe is tried as a logical id first. A value such as
                // system|value skips this step and goes straight to the identifier query.
                resourceDto = _queryService.QueryResourceById(fhirObjectType, search).Resource;
            }

            // Falls back to the identifier query when the id query returned no resource or no
            // entries. For example, "123" is tried as an id and then as an identifier, while
            // "sys|123" only runs the identifier query.
            if (resourceDto == null || !resourceDto.Entries.Any())
            {
                resourceDto = _queryService.QueryResourceByIdentifier(fhirObjectType, search).Resource;
            }

            var vm = ViewModelFactory.GetViewModel(fhirObjectType, resourceDto);
            ResultsCache.Add(vm);

            return View("~/Views/Home/Resources/Resource.cshtml", new ResourceDataGridViewModel { Resource = vm });
        }
        catch (Exception e)
        {
            // Any failure in the lookup is shown with the exception's message, and the message and
            // stack trace are appended to the debug log.
            var vm = new ExceptionErrorViewModel
            {
                Exception = e,
                Type = PageType.Error,
            };
            vm.Messages.Add(new Alert
            {
                Type = AlertType.Error,
                Message = e.Message
            });
            
            ResultsCache.Add(vm);
            
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
            
            return View("~/Views/Shared/ExceptionError.cshtml", vm);
        }
    }

    /// <summary>
    /// Loads the page at url for resource type id. direction is "next" or anything else for going
    /// back, and lookupId is the cache id of the page currently shown.
    /// </summary>
    [HttpGet]
    public IActionResult PaginateResource(FhirObjectType id, string direction, string url, int lookupId)
    {
        if (ServerProvider.ActiveServer == null)
        {
            return NotConnectedError();
        }

        var result = _queryService.QueryResource(id, url);
        var vm = ViewModelFactory.GetViewModel(id, result.Resource);

        // Messages from the query result are merged into the view model, skipping any whose text
        // the factory already added, so no alert shows twice.
        foreach (var msg in result.Resource.Messages)
        {
            if (!vm.Messages.Any(a => a.Message == msg.Message))
            {
                vm.Messages.Add(msg);
            }
        }

        // "next" maps to the Current link type and every other direction maps to Previous; the
        // result selects how the cache finds the id of the page to return to.
        var linkType = direction == "next" ? ResultsCache.LinkType.Current : ResultsCache.LinkType.Previous;
        
        vm.PreviousCacheId = ResultsCache.PreviousPageCacheId(linkType, lookupId);
        
        // With no url the paging stats stay as the factory built them, and only PreviousCacheId is
        // set.
        if (url != null)
        {
            // Going forward takes the page found by the cache's link lookup. Going back takes the
            // page stored under the previous cache id just computed.
            var previousPage = direction == "next" ? ResultsCache.PageByLink() : ResultsCache.PageByPreviousID(vm.PreviousCacheId);

            if (previousPage != null)
            {
                if (direction == "next")
                {
                    // Forward navigation adds a page size of 20 to the earlier page's offset
                    // (offset 40 becomes 60), and the earlier page's own URL becomes this page's
                    // previous link.
                    vm.Stats.CurrentOffset = previousPage.Stats.CurrentOffset + 20;
                    vm.Stats.PreviousUrl = previousPage.Stats.SelfUrl;
                }
                else
                {
                    // Going back restores the earlier page's offset, its previous link and its
                    // previous cache id, so a further step back continues down the same chain.
                    vm.Stats.CurrentOffset = previousPage.Stats.CurrentOffset;
                    vm.Stats.PreviousUrl = previousPage.Stats.PreviousUrl;
                    vm.PreviousCacheId = previousPage.PreviousCacheId;
                }

                // The offsets act as flags: -1 when no link exists in that direction and 1 when
                // one does. The total count is taken from the earlier page.
                vm.Stats.NextOffset = vm.Stats.NextUrl == null ? -1 : 1;
                vm.Stats.PreviousOffset = vm.Stats.PreviousUrl == null ? -1 : 1;
                vm.Stats.TotalCount = previousPage.Stats.TotalCount;
            }
        }

        ResultsCache.Add(vm);

        return View("~/Views/Home/Resources/Resource.cshtml", new ResourceDataGridViewModel { Resource = vm });
    }
    
    /// <summary>
    /// Shared by the resource actions when no server is connected: a warning alert on the exception
    /// view, with the model cached like any other page.
    /// </summary>
    private IActionResult NotConnectedError()
    {
        var errorVm = new ExceptionErrorViewModel
        {
            Type = PageType.Error,
        };

        var alert = new Alert
        {
            Type = AlertType.Warning,
            Message = "You must connect to a server"
        };
        errorVm.Messages.Add(alert);

        ResultsCache.Add(errorVm);
        return View("~/Views/Shared/ExceptionError.cshtml", errorVm);
    }

    /// <summary>
    /// Loads the first page of a resource type, passing a null URL to the query, together with the
    /// OperationOutcome returned beside it.
    /// </summary>
    [HttpGet]
    public IActionResult LoadInitialResource(FhirObjectType id)
    {
        try
        {
            if (ServerProvider.ActiveServer == null)
            {
                return NotConnectedError();
            }

            var response = _queryService.QueryResource(id, null);

            var vm = ViewModelFactory.GetViewModel(id, response.Resource);

            var resourceDataGridViewModel = new ResourceDataGridViewModel();

            // The OperationOutcome is converted through the same factory and returned in the same
            // grid model, so the view can show it next to the results.
            var operationOutcomeVm = ViewModelFactory.GetViewModel(FhirObjectType.OperationOutcome, response.OperationOutcome);
            
            foreach (var msg in response.Resource.Messages)
            {
                if (!vm.Messages.Any(a => a.Message == msg.Message))
                {
                    vm.Messages.Add(msg);
                }
            }

            operationOutcomeVm.PreviousCacheId = -1;
            resourceDataGridViewModel.Resource = vm;
            resourceDataGridViewModel.OperationOutcome = operationOutcomeVm;
            
            // Both models are cached separately. The resource type is then saved to the
            // recent-resources setting and the navigation list is refreshed to show it.
            ResultsCache.Add(vm);
            ResultsCache.Add(operationOutcomeVm);
            SettingsHelper.AddRecentResourceToSettings(id.ToString());
            NavLayoutHelper.RefreshRecentResources();

            // The count of resources the query left out is passed to the grid model so the view
            // can report it.
            resourceDataGridViewModel.ExcludedResourcesCount = response.ExcludedResourcesCount;
            
            return View("~/Views/Home/Resources/Resource.cshtml", resourceDataGridViewModel);
        }
        catch (Exception e)
        {
            var exceptionVm = new ExceptionErrorViewModel
            {
                Exception = e,
                Type = PageType.Error,
            };
            exceptionVm.Messages.Add(new Alert
            {
                Type = AlertType.Error,
                Message = e.Message
            });
            
            ResultsCache.Add(exceptionVm);
            
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
            
            return View("~/Views/Shared/ExceptionError.cshtml", exceptionVm);
        }
    }

    /// <summary>
    /// Reopens a page from the cache by id. Resource pages and the index page are rendered again;
    /// any other page type, such as an error page, redirects to Index.
    /// </summary>
    [HttpGet]
    public IActionResult LoadCachedPage(int id)
    {
        var page = ResultsCache.Get(id, true);

        if (page.Type == PageType.Resource)
        {
            var resourceVm = page as BaseResourceViewModel;
            return View("~/Views/Home/Resources/Resource.cshtml", new ResourceDataGridViewModel { Resource = resourceVm });
        }
           
        if (page.Type == PageType.Index)
        {
            return View("~/Views/Home/Index.cshtml", page);
        }
           
        return RedirectToAction("Index");
    }

    /// <summary>
    /// Loads a single resource, or one version of it when id contains "_history".
    /// </summary>
    [HttpGet]
    public IActionResult LoadSingleResource(string id, string type)
    {
        try
        {
            if (ServerProvider.ActiveServer == null)
            {
                return NotConnectedError();
            }

            Enum.TryParse(type, out FhirObjectType fhirObjectType);

            if (fhirObjectType == FhirObjectType.Unknown || fhirObjectType == FhirObjectType.SearchQuery)
            {
                var unknownResourceErrorVm = new UnknownResourceErrorViewModel
                {
                    Resource = type,
                    Type = PageType.Error,
                };
                unknownResourceErrorVm.Messages.Add(new Alert
                {
                    Type = AlertType.Error,
                    Message = "Resource not supported"
                });

                ResultsCache.Add(unknownResourceErrorVm);

                return View("~/Views/Shared/UnknownResourceError.cshtml", unknownResourceErrorVm);
            }

            ResourceDto resourceDto = null;

            // History ids are turned into a full URL on the active server, trimming any trailing
            // slash first. With base "B/", type "Patient" and id "1/_history/2", the URL is
            // "B/Patient/1/_history/2".
            if (id.Contains("_history"))
            {
                var url = ServerProvider.ActiveServer.Url.TrimEnd('/') + "/" + type + "/" + id;
                resourceDto = _queryService.QueryResourceHistory(fhirObjectType, url);
            }
            else
            {
                resourceDto = _queryService.QueryResourceById(fhirObjectType, id).Resource;
            }

            var vm = ViewModelFactory.GetViewModel(fhirObjectType, resourceDto);
            ResultsCache.Add(vm);

            return View("~/Views/Home/Resources/Resource.cshtml", new ResourceDataGridViewModel { Resource = vm });
        }
        catch (Exception e)
        {
            var vm = new ExceptionErrorViewModel
            {
                Exception = e,
                Type = PageType.Error,
            };
            vm.Messages.Add(new Alert
            {
                Type = AlertType.Error,
                Message = e.Message
            });
            
            ResultsCache.Add(vm);
            
            Utilities.WriteToDebugLogFile(e.Message);
            Utilities.WriteToDebugLogFile(e.StackTrace);
            
            return View("~/Views/Shared/ExceptionError.cshtml", vm);
        }
    }

    /// <summary>
    /// The generic error page, with all response caching turned off.
    /// </summary>
    [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
    public IActionResult Error()
    {
        return View();
    }

    /// <summary>
    /// Sends a document's binary content as a download. The cached document supplies the content
    /// type, and the parsed URL supplies the Guid passed to the binary query.
    /// </summary>
    [HttpGet]
    public ActionResult FileDownload(string id, string url)
    {
        var document = ResultsCache.GetDocument(id, url);

        var splitUrl = FhirResourceHelper.FromString(url);
        // The download happens only when the URL parses and a cached document is found, and the
        // binary query must also return bytes; otherwise the action returns null.
        if (splitUrl != null && document != null)
        {
            var bytes = _queryService.QueryBinary(splitUrl.Guid);

            if (bytes != null)
            {
                return File(bytes, document.ContentType, "Fhir Document");
            }
        }

        return null;
    }

    /// <summary>
    /// Decodes base64 data sent by the page and returns it as a PDF named "Attachment".
    /// Convert.FromBase64String throws FormatException on malformed input.
    /// </summary>
    [HttpGet] 
    public ActionResult FileDownloadPdf(string base64EncodedData)
    {
        if (!string.IsNullOrEmpty(base64EncodedData))
        {
            var bytes = Convert.FromBase64String(base64EncodedData);

            return File(bytes, "application/pdf", "Attachment");
        }

        return null;
    }
    
    /// <summary>
    /// Renders the edit popup for one server, re-read from the file and matched by string id; an
    /// unknown id gives 400.
    /// </summary>
    [HttpPost]
    public ActionResult ServerDetails(string id)
    {
        var serverListFromFile = _appService.GetServerListFromFile();
        var server = serverListFromFile
            .FirstOrDefault(a => a.ID == id);

        if (server != null)
        {
            var model = new ServerEditViewModel();
            model.MapFromDto(server);
            return PartialView("~/Views/Home/Index/_serverPopup.cshtml", model);
        }
            
        return BadRequest();
    }

    /// <summary>
    /// Connects to the server with this id. If the capability check fails, the previously active
    /// server is restored and a 400 with a reason is returned.
    /// </summary>
    [HttpPost]
    public ActionResult ConnectToServer(string id)
    {
        // The previous server's id is kept because ActiveServer is switched before the capability
        // check and must be switched back when the connection fails.
        var tempServerId = ServerProvider.ActiveServer != null ? ServerProvider.ActiveServer.ID.ToString() : null; 
        var statusMessage = "Unable to connect to server - check all your server connection values";
        
        try
        {
            var serverListFromFile = _appService.GetServerListFromFile();
            var server = serverListFromFile
                .FirstOrDefault(a => a.ID == id);

            if (server != null)
            {
                // Only the chosen server is flagged active in the list read from the file.
                serverListFromFile.ForEach(a => a.CurrentlyActive = false);
                server.CurrentlyActive = true;
                ServerProvider.ActiveServer = server;
                var capabilityDto = _queryService.QueryServerCapability(server);
                // On success the data service's client is discarded before and after the app
                // service records the connection, and the active server is set again between the
                // two discards.
                if (capabilityDto.Active)
                {
                    var vm = new IndexViewModel();
                    _fhirDataService.DiscardFhirClient();
                    ServerProvider.ActiveServer = server;
                    _appService.ConnectToServer(server);
                    _fhirDataService.DiscardFhirClient();
                    return Ok();
                }

                // The status message becomes the first error-type message from the capability
                // check if there is one; otherwise an exception message or the generic text is
                // used.
                if (capabilityDto.Messages.Any(a => a.Type == AlertType.Error))
                {
                    statusMessage = capabilityDto.Messages.First(a => a.Type == AlertType.Error).Message;
                }
            }
        }
        catch (Exception e)
        {
            statusMessage = e.Message;
        }

        // When no server was active before, nothing is restored, and ActiveServer stays on the
        // server that failed. Otherwise it is reloaded from the file by the remembered id, and it
        // becomes null if that id is no longer there.
        if (tempServerId != null)
        {
            var serverListFromFile = _appService.GetServerListFromFile();
            var server = serverListFromFile
                .FirstOrDefault(a => a.ID == tempServerId);
            ServerProvider.ActiveServer = server;
        }
        
        return BadRequest(statusMessage);
    }

    /// <summary>
    /// Adds or replaces a server from form data, validating first. Each failed check returns 400
    /// with a JSON string that the page can show.
    /// </summary>
    [HttpPost]
    public IActionResult UpdateServer([FromForm] ServerUpdateDTO server)
    {
        // Validation of required fields:
        if (string.IsNullOrEmpty(server.Url))
        {
            Response.StatusCode = 400;
            return Json("Server URL is missing.");
        }


        // Validation for Oauth2 auth params:
        if (!string.IsNullOrEmpty(server.TokenEndpoint) || !string.IsNullOrEmpty(server.ClientId)
                                                        || !string.IsNullOrEmpty(server.ClientSecret)
                                                        || !string.IsNullOrEmpty(server.GrantType)
                                                        || !string.IsNullOrEmpty(server.Username)
                                                        || !string.IsNullOrEmpty(server.Password)
           )
        {
            // Any OAuth field being filled makes TokenEndpoint and GrantType required. For
            // example, a ClientId alone fails with the incomplete-OAuth message.
            if (string.IsNullOrEmpty(server.TokenEndpoint) || string.IsNullOrEmpty(server.GrantType))
            {
                Response.StatusCode = 400;
                return Json("Oauth authentication data is incomplete.");
            }
        }


        // Validation for AWS auth params:
        if (!string.IsNullOrEmpty(server.AWSAccessKey) || !string.IsNullOrEmpty(server.AWSSecretKey)
                                                       || !string.IsNullOrEmpty(server.AWSServiceName) ||
                                                       !string.IsNullOrEmpty(server.AWSRegion)
           )
        {
            // AWS fields are all-or-nothing: filling any one of the four requires all four.
            if (string.IsNullOrEmpty(server.AWSAccessKey) || string.IsNullOrEmpty(server.AWSSecretKey)
                                                          || string.IsNullOrEmpty(server.AWSServiceName) ||
                                                          string.IsNullOrEmpty(server.AWSRegion)
               )
            {
                Response.StatusCode = 400;
                return Json("AWS authentication data is incomplete.");
            }
        }
        
        _fhirDataService.DiscardFhirClient();
        
        var serverCategories = _appService.GetServerCategoryListFromFile();
        
        
        // An empty ID or the literal "new" means a new server. Any other ID replaces the first
        // stored server with that ID.
        if (!string.IsNullOrEmpty(server.ID) && server.ID != "new")
        {
            var serverListFromFile = _appService.GetServerListFromFile();
            var existingServer = serverListFromFile.FirstOrDefault(a => a.ID == server.ID);
            // If no stored server has the ID, Remove(null) removes nothing and the submitted
            // server is appended as a new entry that keeps the given ID.
            serverListFromFile.Remove(serverListFromFile.FirstOrDefault(a => a.ID == server.ID));
            var dto = server.MapToDto(serverCategories);

            if (existingServer != null)
            {
                // The active flag is kept from the stored entry, because the form doesn't send it.
                dto.CurrentlyActive = existingServer.CurrentlyActive;
            }

            // The auth type follows a fixed priority: a token endpoint means OAuth2, then an AWS
            // access key, then a GCP file. With none of these, whatever MapToDto set is kept.
            if (!string.IsNullOrEmpty(server.TokenEndpoint))
            {
                dto.AuthenticationType = AuthenticationType.Oauth2BearerToken;
            } else if (!string.IsNullOrEmpty(server.AWSAccessKey))
            {
                dto.AuthenticationType = AuthenticationType.AwsSignature;
            } else if (!string.IsNullOrEmpty(server.GCPFile))
            {
                dto.AuthenticationType = AuthenticationType.GcpFhirStore;
            }

            // The edited server is appended to the end of the list, and the whole list is then
            // written back to the connection details file.
            serverListFromFile.Add(dto);
           
            ServerHelper.WriteFhirServersConnectionDetails(serverListFromFile);
        }
        else
        {
            // New servers get a fresh Guid string as their ID before mapping, so the DTO is
            // written with that ID.
            server.ID = Guid.NewGuid().ToString();
            var serverListFromFile = _appService.GetServerListFromFile();
            var dto = server.MapToDto(serverCategories);

            if (!string.IsNullOrEmpty(server.TokenEndpoint))
            {
                dto.AuthenticationType = AuthenticationType.Oauth2BearerToken;
            } else if (!string.IsNullOrEmpty(server.AWSAccessKey))
            {
                dto.AuthenticationType = AuthenticationType.AwsSignature;
            } else if (!string.IsNullOrEmpty(server.GCPFile))
            {
                dto.AuthenticationType = AuthenticationType.GcpFhirStore;
            }
            
            serverListFromFile.Add(dto);
           
            ServerHelper.WriteFhirServersConnectionDetails(serverListFromFile);
        }

        return Ok();
    }

    /// <summary>
    /// Deletion is left to the app service, and the action returns 200 once that call returns.
    /// </summary>
    [HttpDelete]
    public IActionResult DeleteServer(string id)
    {
        _appService.DeleteServer(id);
        return Ok();
    }

    /// <summary>
    /// Finds a resource on a cached page by its key and type and renders it in the JSON viewer; a
    /// miss renders the error partial.
    /// </summary>
    [HttpPost]
    public ActionResult GetSelectedResourceJson(int cacheId, string key, FhirObjectType fhirObjectType)
    {
        var selectedResource = ResultsCache.GetResourceFromPage(cacheId, key, fhirObjectType);

        if (selectedResource != null)
        {
            return PartialView("~/Views/Home/Resources/Common/_JsonViewer.cshtml", selectedResource);
        }

        return PartialView("~/Views/Shared/Error.cshtml");
    }

    [HttpPost]
    public ActionResult GetSelectedResource(int cacheId, string key, FhirObjectType fhirObjectType)
    {
        var selectedResource = ResultsCache.GetResourceFromPage(cacheId, key, fhirObjectType);

        if (selectedResource != null)
        {
            // The selection is stored on the cached page before the expanded view is rendered.
            ResultsCache.UpdateSelectedResourceForPage(cacheId, key);
            return GetExpandedResourceView(selectedResource);
        }
        
        return PartialView("~/Views/Shared/Error.cshtml");
    }

    [HttpPost]
    public IActionResult SetActiveTab(Guid activeTabId)
    {
        _appService.SetActiveTab(activeTabId);
        return Ok();
    }

    private ActionResult GetExpandedResourceView(BaseDto resource)
    {
        // The view path is built from the enum name; for example, Patient renders
        // ".../ExpandedResources/PatientResource.cshtml". A type without such a view fails when
        // the view is looked up.
        return PartialView($"~/Views/Home/Resources/ExpandedResources/{resource.FhirObjectType.ToString()}Resource.cshtml", resource);
    }

    /// <summary>
    /// Saves the validation setting and then refreshes the navigation layout's validation display.
    /// </summary>
    [HttpPost]
    public IActionResult SetValidationFlag(bool validate)
    {
        SettingsHelper.SetValidationFlag(validate);
        NavLayoutHelper.RefreshValidation();
        return Ok();
    }
    
    /// <summary>
    /// Returns 404 when the cached page has no such resource and 400 when no JSON can be produced
    /// from it.
    /// </summary>
    [HttpPost]
    public IActionResult GetBaseResourceJSON(int cacheId, string key, FhirObjectType fhirObjectType)
    {
        var selectedResource = ResultsCache.GetResourceFromPage(cacheId, key, fhirObjectType);

        if (selectedResource == null)
        {
            return NotFound();
        }
        
        var json =
            ResourceHelper.GetBaseResourceJSON(selectedResource);

        if (json == null)
        {
            return BadRequest();
        }
        
        
        return Ok(json);
    }

    [HttpPost]
    public IActionResult GetActiveServerName()
    {
        // When no server is connected, the name is null.
        return Ok(ServerProvider.ActiveServer?.Name);
    }

    /// <summary>
    /// Checks expiration of current version
    /// </summary>
    /// <returns>0=false/1=true</returns>
    [HttpGet]
    public IActionResult CheckIsVersionExpired()
    {
        return Ok(_appService.IsCurrentVersionExpired());
    }

    [HttpPost]
    public IActionResult NavigateToHelpExternalWebpage()
    {
        // The external-open call isn't awaited, so 200 is returned without waiting for the browser
        // to open. The app version is appended to the help URL.
        ElectronNET.API.Electron.Shell.OpenExternalAsync(AppConstants.WebsiteHelp + AppConstants.Version);
        return Ok();
    }

    [HttpPost]
    public IActionResult NavigateToForumExternalWebpage()
    {
        // Like the help link: the call isn't awaited, and the version is appended to the forum
        // URL.
        ElectronNET.API.Electron.Shell.OpenExternalAsync(AppConstants.WebsiteForum + AppConstants.Version);
        return Ok();
    }

    [HttpPost]
    public IActionResult InfoPopup()
    {
        return PartialView("~/Views/Component/ExpirationPopup/Index.cshtml");
    }
    
    /// <summary>
    /// Sets Left Panel Active Tab Index
    /// </summary>
    /// <returns>200 OK</returns>
    public IActionResult SetLeftPanelTabIndex(int index)
    {
        // The index is saved through the app service and also copied to the static
        // AppStateViewModel property.
        _appService.SetLeftPanelActiveTabIndex(index);
        AppStateViewModel.LeftPanelActiveTabIndex = index;
        return Ok();
    }
    
    /// <summary>
    ///     Converts a FHIR resource type code (as an int) into the FHIR resource type name (e.g. Patient, Observation)
    /// </summary>
    /// <param name="fhirObjectType">The FHIR Resource type code. Defined as an enum</param>
    /// <returns>A stringified version of the FHIR resource code - via enum</returns>
    public string GetResourceTypeAsString(int fhirObjectType)
    {
        try
        {
            // Casting an int to an enum succeeds even for values the enum doesn't define, and
            // ToString then gives the number itself, so 9999 returns "9999".
            return ((FhirObjectType) fhirObjectType).ToString();
        }
        catch
        {

        } 

        return "";


    }
    
}
