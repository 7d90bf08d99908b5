/*
 * Holds AuditEvent resources and turns them into JSON or AuditEventDto rows. AddResource is the
 * only way entries get in, and both outputs read the list in the order entries were added.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using Hl7.Fhir.Model;
using Task = System.Threading.Tasks.Task;
using Hl7.Fhir.Serialization;
namespace SolneNix.Fhir.Data.FhirDataObjects;
public class FhirDataAuditEvent: IFhirDataObj
{

    private List<AuditEvent> AuditEvents { get; set; }

    public FhirDataAuditEvent()
    {
        AuditEvents = new();
    }

    public bool AddResource(Resource? resource)
    {
        // Null or non-AuditEvent input returns false and is not stored.
        if (resource is AuditEvent auditEvent)
        {
            AuditEvents.Add(auditEvent);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(AuditEvents, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        foreach (AuditEvent auditEvent in AuditEvents)
        {
            // Type is a single Coding, so it is wrapped in a one-element list to reuse the list
            // formatter that SubType also uses. A null Type still produces a list holding one null
            // entry. Recorded is formatted with the current culture's DateTime format. No
            // Identifiers are set for this resource.
            AuditEventDto auditEventDto = new()
            {
                ID = auditEvent.Id,
                FhirObjectType = FhirObjectType.AuditEvent,
                FhirAuditEvent = auditEvent,
                BaseResource = auditEvent,
                FhirId = auditEvent.Id,
                LastUpdated = auditEvent.Meta?.LastUpdated?.DateTime,
                Type = (new List<Coding>() { auditEvent.Type}).CodingListToCellString(),
                SubType = auditEvent.Subtype.CodingListToCellString(),
                Action = auditEvent.Action?.ToString(),
                Period = auditEvent.Period.DataTypeObjectToString(),
                Recorded = auditEvent.Recorded?.DateTime.ToString(),
                Outcome = auditEvent.Outcome?.ToString()
                
            };

            retLst.Add(auditEventDto);
        }

        return retLst;
    }

}
