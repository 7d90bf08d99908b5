/*
 * Collects FHIR AdverseEvent resources and offers them either as a JSON array or as
 * AdverseEventDto objects. AddResource admits only AdverseEvent instances into the private list.
 * SerializeData and MapToDto both read that list, so each reflects every event added before the
 * call.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataAdverseEvent : IFhirDataObj
    {
        /// <summary>
        /// Filled only by AddResource and never cleared, so repeated MapToDto calls build fresh
        /// DTOs for the same events.
        /// </summary>
        List<AdverseEvent> AdverseEvents { get; set; }

        public FhirDataAdverseEvent()
        {
            AdverseEvents = new List<AdverseEvent>();
        }

        public bool AddResource(Resource resource)
        {
            // Null or any other resource type fails the pattern and returns false without touching
            // the list.
            if (resource is AdverseEvent adverseEvent)
            {
                AdverseEvents.Add(adverseEvent);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return System.Text.Json.JsonSerializer.Serialize(AdverseEvents, typeof(List<AdverseEvent>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var adverseEventDtoList = new List<BaseDto>();

            foreach (var adverseEvent in AdverseEvents)
            {
                // Event is flattened to a string by ToStringHelper.DataTypeObjectToString; Subject
                // and Encounter are single references converted by ReferenceDtoFromObject and stay
                // null when absent; Actuality is the enum member name or null.
                AdverseEventDto tempDto = new AdverseEventDto
                {
                    ID = adverseEvent.Id,
                    FhirObjectType = FhirObjectType.AdverseEvent,
                    FhirAdverseEvent = adverseEvent,
                    BaseResource = adverseEvent,
                    FhirId = adverseEvent.Id,                    

                    LastUpdated = adverseEvent?.Meta?.LastUpdated?.DateTime,
                    Event = ToStringHelper.DataTypeObjectToString(adverseEvent.Event),
                    Actuality = adverseEvent.Actuality?.ToString(),
                    Date = adverseEvent.Date,                    
                    Subject = adverseEvent.Subject?.ReferenceDtoFromObject(),
                    Encounter = adverseEvent.Encounter?.ReferenceDtoFromObject()
                };
                adverseEventDtoList.Add(tempDto);
            }

            return adverseEventDtoList;
        }
    }
}
