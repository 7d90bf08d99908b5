/*
 * Gathers Appointment resources and exposes them as JSON or as a list of AppointmentDto rows.
 * AddResource filters by type and appends to the private list. SerializeData and MapToDto each
 * read the whole list as it stands at call time, in the order resources were added.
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
public class FhirDataAppointment: IFhirDataObj

{

    private List<Appointment> Appointments { get; set; }

    public FhirDataAppointment()
    {
        Appointments = new();
    }

    public bool AddResource(Resource? resource)
    {
        // Null or non-Appointment input fails the type test and returns false without changing the
        // list.
        if (resource is Appointment appointment)
        {
            Appointments.Add(appointment);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(Appointments, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        // One DTO is produced per stored appointment, so an empty list yields an empty result
        // rather than null.
        foreach (Appointment appointment in Appointments)
        {
            // ID and FhirId both take the resource Id. FhirAppointment and BaseResource refer to
            // the same instance, so changes made through either are visible in both. Start, End
            // and LastUpdated keep only the DateTime part of their offset values. For
            // Participents, a null Participant list short-circuits the whole chain to null.
            // Otherwise each participant's Actor, null or not, is passed on to
            // ReferencesDtoFromObjectList.
            AppointmentDto appointmentDto = new()
            {
                ID = appointment.Id,
                FhirObjectType = FhirObjectType.Appointment,
                FhirAppointment = appointment,
                BaseResource = appointment,
                FhirId = appointment.Id,
                Identifiers = appointment.Identifier.IdentifierToString(),
                Status = appointment.Status?.ToString(),
                AppointmentType = appointment.AppointmentType.DataTypeObjectToString(),
                Specialty = appointment.Specialty.CodeableConceptsListToCellString(),
                ServiceCategory = appointment.ServiceCategory.CodeableConceptsListToCellString(),
                ServiceType = appointment.ServiceType.CodeableConceptsListToCellString(),
                ReasonCode = appointment.ReasonCode.CodeableConceptsListToCellString(),
                Priority = appointment.Priority,
                Description = appointment.Description,
                Start = appointment.Start?.DateTime,
                End = appointment.End?.DateTime,
                Duration = appointment.MinutesDuration,
                Comment = appointment.Comment,
                PatientInstruction = appointment.PatientInstruction,
                //Reference types will be added below
                Reason = appointment.ReasonReference.ReferencesDtoFromObjectList(),
                Support = appointment.SupportingInformation.ReferencesDtoFromObjectList(),
                Slot = appointment.Slot.ReferencesDtoFromObjectList(),
                Participents = appointment.Participant?.Select(a=> a.Actor).ToList().ReferencesDtoFromObjectList(),
                LastUpdated = appointment.Meta?.LastUpdated?.DateTime
            };

            retLst.Add(appointmentDto);
        }

        return retLst;
    }

}
