/*
 * Buffers AppointmentResponse resources and converts them to JSON or to AppointmentResponseDto
 * rows. Only AddResource writes the private list, and the two output methods read it in insertion
 * order.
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
public class FhirDataAppointmentResponse: IFhirDataObj

{

    private List<AppointmentResponse> AppointmentResponses { get; set; }

    public FhirDataAppointmentResponse()
    {
        AppointmentResponses = new();
    }

    public bool AddResource(Resource? resource)
    {
        // A null or differently typed resource is rejected with false and leaves the list
        // untouched.
        if (resource is AppointmentResponse appointmentResponse)
        {
            AppointmentResponses.Add(appointmentResponse);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(AppointmentResponses, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        foreach (AppointmentResponse appointmentResponse in AppointmentResponses)
        {
            // Start and End become strings here, while the Appointment mapping keeps them as
            // DateTime values. DateTime.ToString() uses the current culture's default format, so
            // the same instant can render differently under different culture settings. A missing
            // Start or End stays null. Appointment and Actor each map a single reference rather
            // than a list.
            AppointmentResponseDto appointmentResponseDto = new()
            {
                ID = appointmentResponse.Id,
                FhirObjectType = FhirObjectType.AppointmentResponse,
                FhirAppointmentResponse = appointmentResponse,
                BaseResource = appointmentResponse,
                FhirId = appointmentResponse.Id,
                Identifiers = appointmentResponse.Identifier.IdentifierToString(),
                LastUpdated = appointmentResponse.Meta?.LastUpdated?.DateTime,
                Start = appointmentResponse?.Start?.DateTime.ToString(),
                End = appointmentResponse?.End?.DateTime.ToString(),
                ParticipantStatus = appointmentResponse.ParticipantStatus?.ToString(),
                ParticipantType = appointmentResponse.ParticipantType.CodeableConceptsListToCellString(),
                Comment = appointmentResponse.Comment,
                Appointment = appointmentResponse.Appointment.ReferenceDtoFromObject(),
                Actor = appointmentResponse.Actor.ReferenceDtoFromObject()
            };

            retLst.Add(appointmentResponseDto);
        }

        return retLst;
    }

}
