/*
 * Runs FHIR queries through a client supplied by an injected provider and turns the returned
 * Bundles into ResourceDto objects for display. Each public query fetches a Bundle, blocking on
 * the async client calls with .Result. The Bundle then goes to CreateResource, which feeds entries
 * into a per-type data object from FhirDataFactory and attaches paging links, totals and the
 * provider's current parse errors. CreateOperationOutcomeResource collects the server's outcome
 * entries separately. The url-based QueryResource also separates _include entries from the main
 * results and maps each included type as its own DTO.
 */
using System.Text;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using SolneNix.Common.Data;
using SolneNix.Common.Exceptions;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Constants.Enums;
using Cyvoto.Client.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Data.FhirDataObjects;
using Cyvoto.Client.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using OperationOutcome = Hl7.Fhir.Model.OperationOutcome;
using ServerProvider = Cyvoto.Client.Fhir.Data.Helpers.ServerProvider;
using Resource = Hl7.Fhir.Model.Resource;

namespace SolneNix.Fhir.Data;

/// <summary>
/// Holds no state of its own besides the provider, so which client and which parse errors a call
/// sees depend on what the provider currently holds.
/// </summary>
public class FhirDataService : IFhirDataService
{
    private readonly IFhirClientProvider _fhirClientProvider;

    public FhirDataService(IFhirClientProvider fhirClientProvider)
    {
        _fhirClientProvider = fhirClientProvider;
    }

    /// <summary>
    /// Parse errors read later through GetCurrentClientErrors come from whatever client the
    /// provider holds at that point, so dropping the client affects which errors later queries
    /// report.
    /// </summary>
    public void DiscardFhirClient()
    {
        _fhirClientProvider.DiscardCurrentClient();
    }

    /// <summary>
    /// Probes a server by fetching its capability statement. Active becomes true only when a
    /// statement comes back. Every failure path adds an error message instead of throwing, and
    /// exceptions are written to the debug log with their stack trace.
    /// </summary>
    public ServerCapability QueryServerCapability(FhirServer serverDetails)
    {
        DiscardFhirClient();
        var sc = new ServerCapability();
        // A null serverDetails or an empty Url skips the request, leaving Active at its default
        // with a "No server address" error.
        if (serverDetails != null && !string.IsNullOrEmpty(serverDetails.Url))
        {
            try
            {
                var capStmnt = _fhirClientProvider.GetFhirClient(serverDetails.Url).CapabilityStatementAsync()
                    .Result;
                if (capStmnt != null)
                {
                    sc.Active = true;
                }
                else
                {
                    sc.AddMessage("Could not load Capability Statement", AlertType.Error);
                }
            }
            catch (Exception e)
            {
                Utilities.WriteToDebugLogFile(e.Message);
                Utilities.WriteToDebugLogFile(e.StackTrace);
                sc.AddMessage("Capability Statement could not be loaded", AlertType.Error);
            }
        }
        else
        {
            sc.AddMessage("No server address", AlertType.Error);
        }

        return sc;
    }

    /// <summary>
    /// Returns the data of the first Binary found for the id. A null bundle or no entries gives an
    /// empty array, so callers cannot tell a missing Binary from an empty one.
    /// </summary>
    public byte[] QueryBinary(string id)
    {
        var bundle = _fhirClientProvider.GetFhirClient().SearchByIdAsync<Binary>(id).Result;
        if (bundle != null && bundle.Entry.Count > 0)
        {
            return (bundle.Entry[0].Resource as Binary).Data;
        }

        return new byte[] { };
    }

    /// <summary>
    /// Searches one resource type by identifier, newest first, at most 50 per page, asking the
    /// server for an exact total. Returns null only when no bundle comes back. The single expected
    /// match, or none, adds no message; a warning is added only when more than one resource shares
    /// the identifier.
    /// </summary>
    public QueryResourceResponse QueryResourceByIdentifier(FhirObjectType resource, string identifier)
    {
        var client = _fhirClientProvider.GetFhirClient();
        var searchParams = new SearchParams();
        searchParams.Add("identifier", identifier);
        // The interpolation yields "-_lastUpdated", which sorts by last update in descending
        // order.
        searchParams.Add("_sort", $"{"-"}{"_lastUpdated"}");
        // This page size of 50 must match the literal checked below, which decides the "At least"
        // wording.
        searchParams.Add("_count", 50.ToString());
        searchParams.Add("_total", "accurate");
        var bundle = client.SearchAsync(searchParams, resource.ToString()).Result;
        if (bundle != null)
        {
            var response = new QueryResourceResponse
            {
                Resource = CreateResource(bundle, resource),
                OperationOutcome = CreateOperationOutcomeResource(bundle)
            };
            if (bundle.Entry.Count > 1)
            {
                if (bundle.TotalElement?.Value != null)
                {
                    // Example: the server reports a total of 120 Patients and returns 50 entries,
                    // so the warning reads "120 Patients were found with this identifier. Showing
                    // 50".
                    if (bundle.TotalElement.Value > bundle.Entry.Count)
                    {
                        response.Resource.AddMessage(
                            $"{bundle.TotalElement.Value} {resource}s were found with this identifier. Showing {bundle.Entry.Count}",
                            AlertType.Warning);
                    }
                    else
                    {
                        response.Resource.AddMessage(
                            $"{bundle.Entry.Count} {resource}s were found with this identifier",
                            AlertType.Warning);
                    }
                }
                else if (bundle.Entry.Count == 50)
                {
                    response.Resource.AddMessage(
                        $"At least {bundle.Entry.Count} {resource}s were found with this identifier",
                        AlertType.Warning);
                }
                else
                {
                    response.Resource.AddMessage(
                        $"{bundle.Entry.Count} {resource}s were found with this identifier",
                        AlertType.Warning);
                }
            }


            return response;
        }

        return null;
    }

    /// <summary>
    /// Reads one resource type by id. Any exception is logged and turned into a null result, the
    /// same outcome as a null bundle, so callers cannot tell the two apart.
    /// </summary>
    public QueryResourceResponse QueryResourceById(FhirObjectType resource, string id)
    {
        var client = _fhirClientProvider.GetFhirClient();
        try
        {
            var bundle = client.SearchByIdAsync(resource.ToString(), id).Result;
            if (bundle != null)
            {
                return new QueryResourceResponse
                {
                    Resource = CreateResource(bundle, resource),
                    OperationOutcome = CreateOperationOutcomeResource(bundle)
                };
            }
        }
        catch (Exception ex)
        {
            Utilities.WriteToDebugLogFile(ex);
        }

        return null;
    }

    /// <summary>
    ///     Retrieves a history of resource or server based on provided url
    /// </summary>
    /// <param name="client">The FHIR client</param>
    /// <param name="url">uri of the history</param>
    /// <returns>Bundle populated with resource</returns>
    public Bundle GetHistoryFromUrl(FhirClient client, string url)
    {
        // Whatever GET returns, including a history Bundle, becomes the single entry of a new
        // Bundle, with url as that entry's full URL. A null client, a null url or a null response
        // gives null.
        Bundle bundle = null;

        if (client != null && url != null)
        {
            var resource = client.GetAsync(url).Result;
            if (resource != null)
            {
                bundle = new Bundle();
                bundle.AddResourceEntry(resource, url);
            }
        }

        return bundle;
    }

    /// <summary>
    ///     Retrieves resource collection based on the provided url.
    /// </summary>
    /// <param name="client">The FHIR client</param>
    /// <param name="url">uri of the resource</param>
    /// <returns>Bundle populated with resource</returns>
    public Bundle GetFromUrl(FhirClient client, string url)
    {
        // Only a Bundle response is returned; a null client or url, or any other resource type,
        // gives null.
        Bundle bundle = null;
        if (client != null && url != null)
        {
            var resource = client.GetAsync(url).Result;
            if (resource is Bundle)
            {
                bundle = (Bundle)resource;
            }
        }

        return bundle;
    }
    
    /// <summary>
    ///     Queries resource _history based on url.
    /// </summary>
    /// <param name="resource">Resource type</param>
    /// <param name="url">uri to the history of the resource or server (e.g. server/Patient/_history)</param>
    /// <returns>Resource dto of history entries</returns>
    public ResourceDto QueryResourceHistory(FhirObjectType resource, string url)
    {
        var client = _fhirClientProvider.GetFhirClient();
        var factory = FhirDataFactory.GetFhirDataObject(resource);

        // The timestamps around the fetch give a rough duration for the history request in the
        // debug log.
        Utilities.WriteToDebugLogFile("History Search start: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
        var bundle = GetHistoryFromUrl(client, url);
        Utilities.WriteToDebugLogFile("History Search end: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));

        if (bundle != null)
        {
            // Overwritten for each mapped entry, so the last non-outcome entry's VersionId wins;
            // it stays null if the bundle only holds outcomes.
            string version = null;
            foreach (var entry in bundle.Entry)
            {
                // Unless OperationOutcome itself was requested, outcomes are kept out of the DTO
                // and only their first issue's diagnostics and code are logged.
                if (resource != FhirObjectType.OperationOutcome && entry.Resource is OperationOutcome)
                {
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Diagnostics);
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Code.ToString());
                }
                else
                {
                    // Assumes every mapped entry carries Meta.
                    version = entry.Resource.Meta.VersionId;
                    factory.AddResource(entry.Resource);
                }
            }
            
            // History is shown as a single fixed result: count 1, no further pages (NextOffset -1)
            // and no paging links, with the history URL as self link.
            var response = new ResourceDto
            {
                Entries = factory.MapToDto(),
                TotalCount = 1,
                NextOffset = -1,
                NextUrl = null,
                PreviousUrl = null,
                SelfUrl = url,
                Version = version
            };
            response.ParseErrors.AddRange(_fhirClientProvider.GetCurrentClientErrors());
            
            return response;
        }

        return null;
    }
    
    /// <summary>
    ///     Queries resource based on the resource type and url
    /// </summary>
    /// <param name="resource">Resource type</param>
    /// <param name="url">
    ///     url to the resource collection or null. Null results in querying all
    ///     resources of the provided type
    /// </param>
    /// <returns>Resource dto of the collection</returns>
    public ResourceDto QueryResource(FhirObjectType resource, string url)
    {
        var client = _fhirClientProvider.GetFhirClient();
        var searchParams = new SearchParams();
        searchParams.Add("_sort", $"{"-"}{"_lastUpdated"}");
        searchParams.Add("_count", 20.ToString());
        searchParams.Add("_total", "accurate");
        // Capability statements are large, so only their summary is requested.
        if (resource == FhirObjectType.CapabilityStatement)
        {
            searchParams.Add("_summary", "true");
        }

        var factory = FhirDataFactory.GetFhirDataObject(resource);

        Utilities.WriteToDebugLogFile("Search start: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
        var bundle = url == null ? client.SearchAsync(searchParams, resource.ToString()).Result : GetFromUrl(client, url);
        Utilities.WriteToDebugLogFile("Search end: " + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));

        if (bundle != null)
        {
            foreach (var entry in bundle.Entry)
            {
                if (resource != FhirObjectType.OperationOutcome && entry.Resource is OperationOutcome)
                {
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Diagnostics);
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Code.ToString());
                }
                else
                {
                    factory.AddResource(entry.Resource);
                }
            }
            
            var resourceDto = new ResourceDto
            {
                Entries = factory.MapToDto(),
                NextUrl = bundle.NextLink?.AbsoluteUri,
                PreviousUrl = bundle.PreviousLink?.AbsoluteUri,
                SelfUrl = bundle.SelfLink?.AbsoluteUri
            };
            resourceDto.ParseErrors.AddRange(_fhirClientProvider.GetCurrentClientErrors());

            // NextOffset -1 marks the last page; when a next link exists the DTO keeps its default
            // offset.
            if (bundle.NextLink == null)
            {
                resourceDto.NextOffset = -1;
            }

            // TotalCount is set only when the server reported a total; otherwise the DTO default
            // stays.
            if (bundle.TotalElement?.Value != null)
            {
                resourceDto.TotalCount = bundle.TotalElement.Value.Value;
            }
            
            return resourceDto;
        }
        
        return null;
    }

    /// <summary>
    ///     Queries a resource based on resource type and the provided url.
    /// </summary>
    /// <param name="url">
    ///     url to the resource, search query, capability statement or null.
    /// </param>
    /// <param name="client">
    ///     An initialized fhirclient, if null one will be retrieved based on the provided url. 
    /// </param>
    /// <param name="objectType">
    ///     FhirObjectType resource type. This param is used when url is null and a default search is constructed. 
    /// </param>
    /// <returns>Resource dto</returns>
    public QueryResourceResponse QueryResource(string url, FhirClient client = null, FhirObjectType? objectType = null)
    {
        // Trimming happens before the client lookup and the EndsWith/Contains checks below, so
        // trailing whitespace in a pasted URL does not change the result.
        url = url?.Trim();
            
        if (client == null)
        {
            client = _fhirClientProvider.GetFhirClient(url);
        }

        SearchParams searchParamsDefault = null;
        string searchParamsString = null;
        
        // Starts empty so that the mapping below still runs and returns an empty response when
        // there is no client, or when both url and objectType are null and no request is made.
        var bundle = new Bundle();
        if (client != null)
        {
            try
            {
                if (url == null)
                {
                    if (objectType != null)
                    {
                        (searchParamsDefault, searchParamsString) = ConstructDefaultSearchParams(objectType.Value);
                        bundle = client.SearchAsync(searchParamsDefault, objectType.Value.ToString()).Result;
                    }
                }
                else
                {
                    var resource = client.GetAsync(url).Result;
                    // For Bundle requests, a Bundle response is used as the result set only for
                    // searches (a '?'), the type endpoint or history. A read such as
                    // base/Bundle/123 returns one stored Bundle, which is wrapped as a single
                    // entry so it shows as one Bundle resource instead of its contents.
                    if (objectType == FhirObjectType.Bundle || url.Contains("/Bundle/"))
                    {
                        if (resource is Bundle)
                        {
                            if (url.Contains('?') || url.EndsWith("/Bundle") || url.EndsWith("/_history") || url.EndsWith("/_history/"))
                            {
                                bundle = (Bundle)resource;
                            }
                            else
                            {
                                bundle.AddResourceEntry(resource, url);
                            }
                        }
                        else
                        {
                            bundle.AddResourceEntry(resource, url);
                        }
                    }
                    else if (resource is Bundle)
                    {
                        bundle = (Bundle)resource;
                    }
                    else
                    {
                        bundle.AddResourceEntry(resource, url);
                    }
                }
            }
            catch (FhirOperationException ex)
            {
                // Server-side errors are only logged; bundle keeps its current value and mapping
                // continues.
                Utilities.WriteToDebugLogFile(ex.Message);
            }
            catch (Exception ex)
            {
                // Without a last response body the error is raised to the caller as
                // FhirApiErrorException. Otherwise it is shown as an OperationOutcome response
                // with an empty Resource DTO.
                if (client.LastBodyAsResource == null)
                {
                    throw new FhirApiErrorException(ex.Message, ex);
                }

                var operationOutcome = OperationOutcome.ForException(ex, OperationOutcome.IssueType.Exception);
                if (operationOutcome.Id == null)
                {
                    // Falls back to the current Unix time in seconds when the outcome has no id,
                    // so the mapped outcome still has one.
                    operationOutcome.Id = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds().ToString();
                }

                var oo = new FhirDataOperationOutcome();
                oo.AddResource(operationOutcome);

                var _ = oo.MapToDto().Select(oo => (OperationOutcomeDto)oo).ToList();

                var resOo = new ResourceDto
                {
                    Entries = oo.MapToDto(),
                    NextUrl = bundle.NextLink?.AbsoluteUri,
                    PreviousUrl = bundle.PreviousLink?.AbsoluteUri,
                    SelfUrl = bundle.SelfLink?.AbsoluteUri
                };

                return new QueryResourceResponse
                {
                    OperationOutcome = resOo,
                    Resource = new ResourceDto()
                };
            }
        }

        // Included entries are paired with their position in the original bundle before removal.
        // That position later selects which parse errors belong to each included type.
        var groups = bundle.Entry != null ? bundle.Entry
            .Select((e, i) => (index: i, entry: e))
            .Where(indexEntry =>
                indexEntry.entry.Search is { Mode: Bundle.SearchEntryMode.Include }) //keep only included resources with their index
            .ToList() : new List<(int index, Bundle.EntryComponent entry)>();

        if (bundle.Entry != null)
        {
            // Removing the includes leaves only the main entries, so the primary DTO shows matches
            // without the resources pulled in by _include.
            bundle.Entry.RemoveAll(entry =>
                entry.Search is { Mode: Bundle.SearchEntryMode.Include }); //remove all included resources if any
        }
        
        // Grouping by resource type name means Enum.Parse below requires each included type's name
        // to be a FhirObjectType member.
        var separateResourceEntries = groups.GroupBy(e => e.entry.Resource.TypeName);

        // Only when the server gave no self link is one built: from url, or from the endpoint, the
        // type and the default query string, e.g. endpoint + "Patient" +
        // "?_sort=-_lastUpdated&_count=20&_total=accurate".
        if (bundle.SelfLink == null)
        {
            if (url != null)
            {
                bundle.SelfLink = new Uri(url);
            }
            else if (searchParamsString != null && objectType != null)
            {
                bundle.SelfLink = new Uri(client.Endpoint.ToString() + objectType + searchParamsString);
            }
        }

        // Each included type gets its own DTO, with its parse error range starting at its first
        // entry's original index. Example: entries [Patient match, Organization include,
        // Organization include] give the Organization group start 1, and CreateResource takes
        // errors with Index 1 and 2.
        var resources = separateResourceEntries
            .Select(group => CreateResource(new Bundle
            {
                Entry = group.Select(x => x.entry).ToList()
            }, Enum.Parse<FhirObjectType>(group.Key), group.Min(indexAndEntry => indexAndEntry.index))).ToList();

        // When the url does not identify a type, the type is taken from the endpoint plus the
        // requested objectType. This is tried only if a Match entry exists, and the first one that
        // resolves returns immediately. A null objectType becomes the enum's default value here.
        if (!FhirClientHelper.TryGetObjectTypeFromUrl(url, ServerProvider.ActiveServer.Url, out var objectTypeInfo))
        {
            foreach (var entry in bundle.Entry)
            {
                if (entry.Search?.Mode == Bundle.SearchEntryMode.Match)
                {
                    if (FhirClientHelper.TryGetObjectTypeFromUrl(client.Endpoint.ToString() + objectType.GetValueOrDefault(), ServerProvider.ActiveServer.Url, out objectTypeInfo))
                    {
                        return new QueryResourceResponse
                        {
                            Resource = CreateResource(bundle, objectTypeInfo),
                            OperationOutcome = CreateOperationOutcomeResource(bundle),
                            ExcludedResourcesCount = 0,
                            IncludedResources = resources
                        };
                    }
                }
            }
        }

        // If the url-derived type is None, the requested objectType is used instead, so default
        // searches still map to the right type.
        if (objectType != null && objectTypeInfo == FhirObjectType.None)
        {
            objectTypeInfo = objectType.Value;
        }

        return new QueryResourceResponse
        {
            Resource = CreateResource(bundle, objectTypeInfo),
            OperationOutcome = CreateOperationOutcomeResource(bundle),
            ExcludedResourcesCount = 0,
            IncludedResources = resources
        };
    }

    /// <summary>
    /// Builds the default search twice: as SearchParams for the request and as a query string for
    /// the self link. Both forms must be kept in step when a parameter changes. The string is
    /// "?_sort=-_lastUpdated&amp;_count=20&amp;_total=accurate", with "&amp;_summary=true" appended
    /// for CapabilityStatement.
    /// </summary>
    private (SearchParams searchParams, string searchParamString) ConstructDefaultSearchParams(FhirObjectType fhirObjectType)
    {
        var searchParams = new SearchParams();
        searchParams.Add("_sort", $"{"-"}{"_lastUpdated"}");
        searchParams.Add("_count", 20.ToString());
        searchParams.Add("_total", "accurate");
            
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"?_sort={$"{"-"}{"_lastUpdated"}"}");
        stringBuilder.Append($"&_count={20}");
        stringBuilder.Append("&_total=accurate");
        if (fhirObjectType == FhirObjectType.CapabilityStatement)
        {
            searchParams.Add("_summary", "true");
            stringBuilder.Append("&_summary=true");
        }

        return (searchParams, stringBuilder.ToString());
    }
    
    /// <summary>
    /// Maps one bundle's entries into a DTO for a single type and attaches the parse errors for
    /// that slice of the original bundle. Errors with an Index in [parseErrorsStartIndex,
    /// parseErrorsStartIndex + entry count) are kept, and each one marks the matching entry with a
    /// warning icon and an info alert. Example: start 3 with 2 entries takes errors 3 and 4 and
    /// puts them on entries 0 and 1. A null bundle or an unmapped type gives an empty ResourceDto.
    /// </summary>
    private ResourceDto CreateResource(Bundle bundle, FhirObjectType fhirObjectType, int parseErrorsStartIndex = 0)
    {
        var fhirDataObj = FhirDataFactory.GetFhirDataObject(fhirObjectType);

        if (bundle != null && fhirDataObj != null)
        {
            foreach (var entry in bundle.Entry)
            {
                // Outcomes mixed into results are logged and left out unless OperationOutcome
                // itself is being mapped.
                if (fhirObjectType != FhirObjectType.OperationOutcome && entry.Resource is OperationOutcome)
                {
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Diagnostics);
                    Utilities.WriteToDebugLogFile(((OperationOutcome)entry.Resource).Issue[0].Code.ToString());
                }
                else
                {
                    fhirDataObj.AddResource(entry.Resource);
                }
            }

            var resourceDto = new ResourceDto
            {
                Entries = fhirDataObj.MapToDto(),
                NextUrl = bundle.NextLink?.AbsoluteUri,
                PreviousUrl = bundle.PreviousLink?.AbsoluteUri,
                SelfUrl = bundle.SelfLink?.AbsoluteUri
            };

            var parseErrorsForResource = _fhirClientProvider.GetCurrentClientErrors()
                .Where(pe => pe.Index >= parseErrorsStartIndex && pe.Index < resourceDto.Entries.Count + parseErrorsStartIndex).ToList();
            resourceDto.ParseErrors.AddRange(parseErrorsForResource);

            foreach (var parseError in parseErrorsForResource)
            {
                var elementWithError = resourceDto.Entries[parseError.Index - parseErrorsStartIndex];
                elementWithError.Icon = "dx-icon-warning";
                elementWithError.Messages.Add(new Alert
                {
                    Type = AlertType.Info,
                    Message = $"Element: {parseError.Element}: {parseError.DisplayMessage}"
                });
            }

            if (bundle.NextLink == null)
            {
                resourceDto.NextOffset = -1;
            }

            if (bundle.TotalElement?.Value != null)
            {
                resourceDto.TotalCount = bundle.TotalElement.Value.Value;
            }

            return resourceDto;
        }

        return new ResourceDto();
    }

    /// <summary>
    /// Collects only OperationOutcome entries that the server marked with search mode Outcome, so
    /// outcomes returned as ordinary results are not picked up here. Unlike CreateResource, it
    /// attaches all current client parse errors unfiltered, and it returns null rather than an
    /// empty DTO when bundle is null or no data object exists.
    /// </summary>
    private ResourceDto CreateOperationOutcomeResource(Bundle bundle)
    {
        var fhirDataObj = FhirDataFactory.GetFhirDataObject(FhirObjectType.OperationOutcome);

        if (bundle != null && fhirDataObj != null)
        {
            foreach (var entry in bundle.Entry)
            {
                if (entry.Resource is OperationOutcome && entry.Search?.Mode == Bundle.SearchEntryMode.Outcome)
                {
                    fhirDataObj.AddResource(entry.Resource);
                }
            }

            var resourceDto = new ResourceDto
            {
                Entries = fhirDataObj.MapToDto(),
                NextUrl = bundle.NextLink?.AbsoluteUri,
                PreviousUrl = bundle.PreviousLink?.AbsoluteUri,
                SelfUrl = bundle.SelfLink?.AbsoluteUri
            };
            resourceDto.ParseErrors.AddRange(_fhirClientProvider.GetCurrentClientErrors());

            if (bundle.NextLink == null)
            {
                resourceDto.NextOffset = -1;
            }

            if (bundle.TotalElement?.Value != null)
            {
                resourceDto.TotalCount = bundle.TotalElement.Value.Value;
            }

            return resourceDto;
        }

        return null;
    }
}
