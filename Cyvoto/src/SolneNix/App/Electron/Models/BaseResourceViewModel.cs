/*
 * Builds the data behind a FHIR resource results page from a search response, optionally pairing
 * each result with the included resources that it references or that reference it. The constructor
 * copies entries and paging details into Stats, selects the first entry and turns parse errors
 * into alerts. Grouping walks each resource's typed element tree with FindElements and matches
 * reference URLs against "Type/ID" keys, once forward and once in reverse. The two groupings are
 * then merged into EntryIncludedResources. Included resources that land in no group produce an
 * error alert.
 */
using Hl7.Fhir.ElementModel;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Common.Data;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Dto;
using System.Reflection;
using ResourceStatsViewModel = SolneNix.App.Electron.Models.ResourceStatsViewModel;

namespace SolneNix.App.Electron.Models;

public class BaseResourceViewModel : BasePage
{
    public FhirObjectType ResourceType { get; set; }

    public string ResourceTypeAsString => this.ResourceType.ToString();

    /// <summary>
    /// Set to the first entry when there is one; stays null for an empty result.
    /// </summary>
    public BaseDto SelectedResource { get; set; }
    public List<BaseDto> Resources { get; set; }
    public ResourceStatsViewModel Stats { get; set; }
    /// <summary>
    /// Keyed by the entry's ID alone, not its type; stays null unless both a dto and a non-empty
    /// included list were given.
    /// </summary>
    public Dictionary<string, List<BaseDto>> EntryIncludedResources { get; set; }

    public virtual BaseDto GetResource(string key)
    {
        // Returns the first entry whose Key matches, or null when none does.
        return Resources.FirstOrDefault(a => a.Key == key);
    }

    public BaseResourceViewModel(FhirObjectType resourceType, ResourceDto dto = null, List<BaseDto> includedResources = null) 
    {
        ResourceType = resourceType;
        // A null dto leaves an empty list, so the Any/First calls below work without a null check.
        Resources = dto?.Entries ?? new List<BaseDto>();
        Type = PageType.Resource;
        Stats = new ResourceStatsViewModel();
        Stats.ResourceType = resourceType;

        if (dto != null && includedResources != null && includedResources.Count > 0)
        {
            //first get references from search results which point to included resources
            EntryIncludedResources = GroupIncludedResourcesPerEntityUsingReference(dto, includedResources);
            // Keyed by entry ID, like the forward grouping, so the two can be merged key by key.
            var entryIncludedRevResources = GroupRevIncludedResourcesPerEntityUsingReference(dto, includedResources);

            //then get the references from included resources which point to search results
            foreach (var revResourceLink in entryIncludedRevResources)
            {
                if (EntryIncludedResources.TryGetValue(revResourceLink.Key, out var revIncludedResource))
                {
                    foreach (var includedResourceTryToAdd in revResourceLink.Value)
                    {
                        // Duplicates are judged by ID plus resource type, so a resource found in
                        // both directions is listed once.
                        if (!revIncludedResource.Any(alreadyFounded => alreadyFounded.ID == includedResourceTryToAdd.ID && alreadyFounded.FhirObjectType == includedResourceTryToAdd.FhirObjectType))
                        {
                            revIncludedResource.Add(includedResourceTryToAdd);
                        }
                    }
                }
                else
                {
                    // Copies the list so that later additions here do not change the reverse
                    // grouping's own list.
                    EntryIncludedResources.Add(revResourceLink.Key, new List<BaseDto>(revResourceLink.Value));
                }
            }

            IEnumerable<BaseDto> entryIncludedResourcesValues = EntryIncludedResources.SelectMany(eir => eir.Value);
            // Counts included resources whose ID appears in no group, comparing ID only; e.g. 3
            // included with 2 grouped gives 1 and the message "1 included resource is not
            // displayed."
            var res = includedResources.Count(ir => !entryIncludedResourcesValues.Any(eirv => eirv.ID == ir.ID));
            if (res > 0)
            {
                var res2 = res == 1 ? "resource is" : "resources are";
                Messages.Add(new Alert { Type = AlertType.Error, Message = $"{res} included {res2} not displayed." });
            }
        }

        if (this.Resources.Any())
        {
            this.SelectedResource = this.Resources.First();
        }

        if (dto != null)
        {
            Stats.NextUrl = dto.NextUrl;
            Stats.PreviousUrl = dto.PreviousUrl;
            Stats.SelfUrl = dto.SelfUrl;
            Stats.RecordsFound = dto.Entries.Any();
            Stats.TotalCount = dto.TotalCount;
            // The offset always starts at 1 for a freshly built page.
            Stats.CurrentOffset = 1;
            Stats.Version = dto.Version;
            Messages.AddRange(dto.Messages);

            var hasConformanceErrors = false;
            var includedResourceCount = 0;
            if (includedResources != null)
            {
                // Included resources that carry their own messages also count toward the
                // conformance warning below.
                includedResourceCount = includedResources.Count(ir => ir.Messages.Count > 0);
                if(includedResourceCount > 0)
                { 
                    hasConformanceErrors = true;
                }
            }

            if (dto.ParseErrors.Any())
            {
                foreach (var error in dto.ParseErrors)
                {
                    // An error is tied to a resource when its index is at most the entry count,
                    // there is at least one entry and it names an element; otherwise it becomes a
                    // page warning, skipped if an alert with the same text already exists.
                    if (this.Resources.Count >= error.Index && this.Resources.Count > 0 && error.Element != null)
                    {
                        hasConformanceErrors = true;
                    }
                    else if (!Messages.Any(a => a.Message == error.DisplayMessage))
                    {
                        Messages.Add(new Alert { Type = AlertType.Warning, Message = error.DisplayMessage });
                    }
                }
            }

            if (hasConformanceErrors)
            {
                // Counts distinct parse error indexes, including errors that became warnings, plus
                // flagged included resources; e.g. indexes 0, 0 and 2 plus one included resource
                // give 3, "3 resources contain conformance issues".
                var count = dto.ParseErrors.GroupBy(a => a.Index).Count() + includedResourceCount;
                // Plural suffix for the noun: "s" only when the count exceeds 1.
                var str = count > 1 ? "s" : "";
                // Verb suffix: "contains" only when the count is exactly 1.
                var str2 = count == 1 ? "s" : "";
                var message = $"{count} resource{str} contain{str2} conformance issues. Click on the resource for more information.";
                Messages.Add(new Alert { Type = AlertType.Warning, Message = message });
            }
        }
    }

    //first group by resource and convert used references to more structured data, then group our included resources by their id holder, if we find a reference to an included resources within a search result
    //then group our included resources by the search results, when including operators are in play a single include can contain new resoruce references which means our includes start to tree out an become more nested
    //we need to account for this nesting and keep the results just one level deep, so we can pretty print over resources...
    private Dictionary<string, List<SolneNix.Fhir.Dto.BaseDto>> GroupIncludedResourcesPerEntityUsingReference(ResourceDto dto, List<BaseDto> includedDtos)
    {
        var eiDtos = new Dictionary<string, List<BaseDto>>();

        // Keys take the form "Type/ID"; two included resources with the same type and ID make
        // ToDictionary throw an ArgumentException.
        var includedDtosAsDict = includedDtos.ToDictionary(includedDto => $"{includedDto.FhirObjectType}/{includedDto.ID}", includedDto => includedDto);

        foreach (var dtoEntry in dto.Entries)
        {
            // Walks the underlying FHIR model through the typed element tree, so every nested
            // reference is reachable, not only top-level fields.
            var typedElements = dtoEntry.BaseResource.ToTypedElement();
            var elements = FindElements(typedElements.Descendants(), includedDtosAsDict);

            if (elements != null && elements.Count > 0)
            {
                // Entries that share an ID accumulate their matches in one list.
                if (eiDtos.TryGetValue(dtoEntry.ID, out var includedDtoList))
                {
                    if (includedDtoList == null)
                        includedDtoList = new List<BaseDto>();

                    includedDtoList.AddRange(elements);
                    eiDtos[dtoEntry.ID] = includedDtoList;
                }
                else
                {
                    eiDtos.Add(dtoEntry.ID, elements);
                }
            }
        }

        return eiDtos;
    }

    /// <summary>
    /// Finds, for each search entry, the included resources whose own references point back at it,
    /// keyed by the entry's ID.
    /// </summary>
    private Dictionary<string, List<BaseDto>> GroupRevIncludedResourcesPerEntityUsingReference(ResourceDto dto, List<BaseDto> includedDtos)
    {
        // Sets keep one included resource from being listed twice for the same entry when it holds
        // several references to it.
        var eiDtosGrouping = new Dictionary<string, HashSet<BaseDto>>();
        var dtosEntryIds = new Dictionary<string, BaseDto>();
        // Two entries with the same type and ID make ToDictionary throw an ArgumentException.
        dtosEntryIds = dto.Entries.ToDictionary(dtoEntry => $"{dtoEntry.FhirObjectType}/{dtoEntry.ID}", dtoEntry => dtoEntry);

        foreach (var includedDto in includedDtos)
        {
            var typedElements = includedDto.BaseResource.ToTypedElement();
            var elements = FindElements(typedElements.Descendants(), dtosEntryIds);

            foreach (var element in elements)
            {
                if (eiDtosGrouping.TryGetValue(element.ID, out var dtoList))
                {
                    if (dtoList == null)
                        dtoList = new HashSet<BaseDto>();

                    // The set is held by reference, so adding to it updates the dictionary's entry
                    // in place.
                    dtoList.Add(includedDto);
                    eiDtosGrouping.TryAdd(element.ID, dtoList);
                }
                else
                {
                    eiDtosGrouping.Add(element.ID, new HashSet<BaseDto> { includedDto });
                }
            }
        }

        // Converts the sets to lists so the result has the same shape as the forward grouping.
        return eiDtosGrouping.ToDictionary(eiDto => eiDto.Key, eiDto => eiDto.Value.ToList()); ;
    }

    /// <summary>
    /// Collects every resource in the map that is referenced anywhere in or below the given
    /// elements, each one at most once.
    /// </summary>
    private List<BaseDto> FindElements(IEnumerable<ITypedElement> elements, Dictionary<string, BaseDto> resourcesIdsAndUrls)
    {
        HashSet<BaseDto> elementIds = new HashSet<BaseDto>();

        foreach (var element in elements)
        {
            // Elements whose parsed reference has no Url are not matched but are still searched
            // below.
            var reference = element.ParseResourceReference();

            if (reference.Url != null)
            {
                var currentUrl = reference.Url.ToString();
                // The "Type/ID" key is matched as a substring, so a full URL ending in Patient/1
                // matches the key Patient/1; the first matching key in enumeration order wins.
                var resourceIdAndUrl = resourcesIdsAndUrls.FirstOrDefault(resourceIdAndUrl => currentUrl.Contains(resourceIdAndUrl.Key));
                if (resourceIdAndUrl.Key != null)
                {
                    elementIds.Add(resourceIdAndUrl.Value);
                }
            }

            // Descendants() already yields the whole subtree, so nodes can be reached more than
            // once; the HashSet keeps each result single.
            var descendants = element.Descendants().ToList();
            if (descendants != null && descendants.Count() > 0)
            {
                var foundElements = FindElements(descendants, resourcesIdsAndUrls);
                if (foundElements.Count > 0)
                {
                    foreach (var id in foundElements)
                    {
                        elementIds.Add(id);
                    }
                }
            }
        }

        return elementIds.ToList();
    }

    /// <summary>
    /// Reverse lookup on strings: returns the keys whose value contains a found reference URL.
    /// </summary>
    private List<string> FindElements(IEnumerable<ITypedElement> elements, Dictionary<string, string> resourcesIdsAndUrls)
    {
        HashSet<string> elementIds = new HashSet<string>();

        // Reads the "FhirValue" property by reflection, using the runtime type of the first
        // element for all elements.
        PropertyInfo propInfo = elements.First().GetType().GetProperty("FhirValue");

        foreach (var element in elements)
        {
            var reference = element.ParseResourceReference();

            var propVal = propInfo.GetValue(element, null);

            var type = propVal.GetType();
            // Only values whose runtime type is named ResourceReference are checked against the
            // map.
            if (type.Name == "ResourceReference")
            {
                var currentUrl = (propVal as Hl7.Fhir.Model.ResourceReference).Url.ToString();
                var resourceIdAndUrl = resourcesIdsAndUrls.FirstOrDefault(resourceIdAndUrl => resourceIdAndUrl.Value.Contains(currentUrl));
                if (resourceIdAndUrl.Key != null)
                {
                    elementIds.Add(resourceIdAndUrl.Key);
                }
            }

            var descendants = element.Descendants();
            if (descendants != null && descendants.Count() > 0)
            {
                var foundElements = FindElements(descendants, resourcesIdsAndUrls);
                if (foundElements.Count > 0)
                {
                    foreach (var id in foundElements)
                    {
                        elementIds.Add(id);
                    }
                }
            }
        }

        return elementIds.ToList();
    }

    /// <summary>
    /// Pairs entries and included resources through ReferenceDetailsDto properties found by
    /// reflection instead of by walking the FHIR tree.
    /// </summary>
    private Dictionary<string, List<SolneNix.Fhir.Dto.BaseDto>> GroupIncludedResourcesPerEntity(ResourceDto dto, List<BaseDto> includedDtos)
    {
        //first group by resource and convert used references to more structured data
        //then group our included resources by their id holder
        //if we find a reference to an included resources within a search result
        //then group our included resources by the search results

        var eiDtos = new Dictionary<string, List<BaseDto>>();
        foreach (var dtoEntry in dto.Entries)
        {
            var res = dtoEntry.GetType().GetProperties();
            var properties = res.Where(p => p.PropertyType == typeof(ReferenceDetailsDto));

            foreach (var p in properties)
            {
                var propertyValue = p.GetValue(dtoEntry, null);
                if (propertyValue != null && ((ReferenceDetailsDto)propertyValue).Type != null)
                {
                    // Matches on type name, ignoring case under the current culture, and on the
                    // reference Guid as a string against the included resource's ID.
                    var includedResource = includedDtos.FirstOrDefault(ir => string.Equals(ir.FhirObjectType.ToString(), ((ReferenceDetailsDto)propertyValue).Type.ToString(), StringComparison.CurrentCultureIgnoreCase) && ir.ID == ((ReferenceDetailsDto)propertyValue).Guid.ToString());

                    if (includedResource != null)
                    {
                        if (eiDtos.TryGetValue(dtoEntry.ID, out var includedDtoList))
                        {
                            if (includedDtoList == null)
                                includedDtoList = new List<BaseDto>();

                            includedDtoList.Add(includedResource);
                            eiDtos.Add(dtoEntry.ID, includedDtoList);
                        }
                        else
                        {
                            eiDtos.Add(dtoEntry.ID, new List<BaseDto> { includedResource });
                        }
                    }
                }
            }


            // Reverse direction for the same entry: included resources whose ReferenceDetailsDto
            // points at this entry's type and ID.
            foreach (var includedDto in includedDtos)
            {
                var revIncludedps = includedDto.GetType().GetProperties();

                foreach (var revIncludedp in revIncludedps)
                {
                    if (revIncludedp.PropertyType == typeof(ReferenceDetailsDto))
                    {
                        var propertyValue = revIncludedp.GetValue(includedDto, null);
                        if (propertyValue != null && ((ReferenceDetailsDto)propertyValue).Type != null)
                        {
                            if (string.Equals(dtoEntry.FhirObjectType.ToString(), ((ReferenceDetailsDto)propertyValue).Type.ToString(), StringComparison.CurrentCultureIgnoreCase) && dtoEntry.ID == ((ReferenceDetailsDto)propertyValue).Guid.ToString())
                            {
                                if (eiDtos.TryGetValue(dtoEntry.ID, out var includedDtoList))
                                {
                                    if (includedDtoList == null)
                                        includedDtoList = new List<BaseDto>();

                                    // Adds to the list already stored for the entry, so no write
                                    // back to the dictionary is needed.
                                    includedDtoList.Add(includedDto);
                                }
                                else
                                {
                                    eiDtos.Add(dtoEntry.ID, new List<BaseDto> { includedDto });
                                }
                            }
                        }
                    }
                }
            }
        }

        return eiDtos;
    }
}
