/*
 * Gathers FHIR Subscription resources and outputs them as JSON or SubscriptionDto rows.
 * AddResource admits only Subscriptions and appends them without deduplication. SerializeData and
 * MapToDto both read that list in insertion order and do not change it.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataSubscription : IFhirDataObj
{
    /// <summary>
    /// Holds accepted Subscriptions; initialised empty so both output methods can iterate it
    /// directly.
    /// </summary>
    private List<Subscription> Subscriptions { get; set; }

    public FhirDataSubscription()
    {
        Subscriptions = new List<Subscription>();
    }

    public bool AddResource(Resource resource)
    {
        // Null or non-Subscription resources return false and are not stored.
        if (resource is not Subscription subscription) return false;
        
        Subscriptions.Add(subscription);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Subscriptions, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // One DTO per stored Subscription; an empty list maps to an empty result.
        foreach (var entry in Subscriptions)
        {
            // Reason, Criteria and Error are copied unchanged. ChannelType and ChannelEndpoint are
            // null when Channel or the respective value is missing, and Contact goes through the
            // shared contact formatter.
            var dtoToAdd = new SubscriptionDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.Subscription,
                FhirSubscription = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Status = entry.Status?.ToString(),
                Contact = ToStringHelper.ContactListToCellString(entry.Contact),
                End = ToStringHelper.DataTypeObjectToString(entry.End),
                Reason = entry.Reason,
                Criteria =  entry.Criteria,
                Error = entry.Error,
                ChannelType = entry.Channel?.Type?.ToString(),
                ChannelEndpoint = entry.Channel?.Endpoint?.ToString()
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
