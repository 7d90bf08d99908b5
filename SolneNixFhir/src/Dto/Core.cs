/*
 * Grid-facing DTOs for FHIR resources. Each one extends BaseDto with the typed source resource
 * hidden from generated columns and with flattened text fields shown under display names.
 * References are kept twice: as a hidden ReferenceDetailsDto or list of them, and as a read-only
 * Str property that formats it through ToStringHelper on every read. Setting the reference is
 * therefore enough to update its column.
 */
using System.ComponentModel.DataAnnotations;
using Hl7.Fhir.Rest;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;
/// <summary>
/// Reference parts flattened to text; Guid is a string property, not a System.Guid value.
/// </summary>
public class ReferenceDetailsDto
{
    public string Type { set; get; }
    public string Guid { set; get; }
    public string Display { set; get; }
}

/// <summary>
/// Pairs an error kind with its text, both as plain strings.
/// </summary>
public class ErrorDto
{
    public string ErrorType { get; set; }
    public string Error { get; set; }
}

/// <summary>
/// Subject is a list, so its column is built with the list formatter rather than the
/// single-reference one.
/// </summary>
public class AccountDto : BaseDto
{
    /// <summary>
    /// Hidden from generated columns, alongside the BaseResource that BaseDto already holds.
    /// </summary>
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.Account FhirAccount { get; set; }

    [Display(Name = "Status")] public string Status { set; get; }
    [Display(Name = "Name")] public string Name { set; get; }
    [Display(Name = "Description")] public string Description { set; get; }
    [Display(AutoGenerateField = false)] public List<ReferenceDetailsDto> Subject { set; get; }
    [Display(Name = "Subject")] public string SubjectStr => ToStringHelper.ResourcesToCellString(Subject);
}

/// <summary>
/// Has no reference fields, so every column is a plain string filled in by the code that maps the
/// resource.
/// </summary>
public class ActivityDefinitionDto : BaseDto
{
    [Display(AutoGenerateField = false)]
    public Hl7.Fhir.Model.ActivityDefinition FhirActivityDefinition { get; set; }

    [Display(Name = "Status")] public string Status { set; get; }
    [Display(Name = "Name")] public string Name { set; get; }
    [Display(Name = "Description")] public string Description { set; get; }
    [Display(Name = "Date")] public string Date { set; get; }
    [Display(Name = "Purpose")] public string Purpose { set; get; }
    [Display(Name = "Code")] public string Code { set; get; }
}

/// <summary>
/// Encounter and Subject are single references, shown through the single-reference formatter.
/// </summary>
public class AdverseEventDto : BaseDto
{
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.AdverseEvent FhirAdverseEvent { get; set; }

    [Display(Name = "Event")] public string Event { set; get; }
    [Display(Name = "Date")] public string Date { set; get; }
    [Display(Name = "Actuality")] public string Actuality { set; get; }
    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Encounter { set; get; }
    [Display(Name = "Encounter")] public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);

    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Subject { set; get; }
    [Display(Name = "Subject")] public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
}

/// <summary>
/// Patient and Asserter are single references; the remaining columns hold strings that are already
/// flattened.
/// </summary>
public class AllergyIntoleranceDto : BaseDto
{
    [Display(AutoGenerateField = false)]
    public Hl7.Fhir.Model.AllergyIntolerance FhirAllergyIntolerance { get; set; }

    [Display(Name = "Status")] public string Status { set; get; }
    [Display(Name = "Type")] public string Type { set; get; }
    [Display(Name = "Category")] public string Category { set; get; }
    [Display(Name = "Criticality")] public string Criticality { set; get; }
    [Display(Name = "Code")] public string Code { set; get; }
    [Display(Name = "Onset")] public string Onset { set; get; }
    [Display(Name = "Reaction Description")] public string ReactionDescription { set; get; }
    [Display(Name = "Note")] public string Note { set; get; }
    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Patient { set; get; }
    [Display(Name = "Patient")] public string PatientStr => ToStringHelper.ResourceToCellString(Patient);

    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Asserter { set; get; }
    [Display(Name = "Asserter")] public string AsserterStr => ToStringHelper.ResourceToCellString(Asserter);
}

/// <summary>
/// Mixes column types: Priority and Duration are nullable ints, and Start and End are nullable
/// DateTimes.
/// </summary>
public class AppointmentDto : BaseDto
{
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.Appointment FhirAppointment { get; set; }

    [Display(Name = "Status")] public string Status { set; get; }
    [Display(Name = "Appointment Type")] public string AppointmentType { set; get; }
    [Display(Name = "Specialty")] public string Specialty { set; get; }
    [Display(Name = "Service Category")] public string ServiceCategory { set; get; }
    [Display(Name = "Service Type")] public string ServiceType { set; get; }
    [Display(Name = "Reason Code")] public string ReasonCode { set; get; }
    [Display(Name = "Priority")] public int? Priority { set; get; }
    [Display(Name = "Description")] public string Description { set; get; }
    [Display(Name = "Comment")] public string Comment { set; get; }
    [Display(Name = "Patient Instruction")] public string PatientInstruction { set; get; }
    /// <summary>
    /// Start itself is hidden; its column is StartStr, formatted with the current culture and null
    /// when Start is null.
    /// </summary>
    [Display(AutoGenerateField = false)] public DateTime? Start { set; get; }

    [Display(Name = "Start")]
    public string StartStr => Start?.ToString();

    /// <summary>
    /// End is shown as the DateTime value itself and has no string counterpart.
    /// </summary>
    [Display(Name = "End")] public DateTime? End { set; get; }

    [Display(Name = "Duration")] public int? Duration { set; get; }

    /// <summary>
    /// Reason, Support, Slot and Participents are all lists and go through the list formatter.
    /// </summary>
    [Display(AutoGenerateField = false)] public List<ReferenceDetailsDto> Reason { set; get; }
    [Display(Name = "Reason")] public string ReasonStr => ToStringHelper.ResourcesToCellString(Reason);

    [Display(AutoGenerateField = false)] public List<ReferenceDetailsDto> Support { set; get; }
    [Display(Name = "Support")] public string SupportStr => ToStringHelper.ResourcesToCellString(Support);

    [Display(AutoGenerateField = false)] public List<ReferenceDetailsDto> Slot { set; get; }
    [Display(Name = "Slot")] public string SlotStr => ToStringHelper.ResourcesToCellString(Slot);

    [Display(AutoGenerateField = false)] public List<ReferenceDetailsDto> Participents { set; get; }
    [Display(Name = "Participents")] public string ParticipentsStr => ToStringHelper.ResourcesToCellString(Participents);
}

/// <summary>
/// Start and End here are already strings, unlike in AppointmentDto.
/// </summary>
public class AppointmentResponseDto : BaseDto
{
    [Display(AutoGenerateField = false)]
    public Hl7.Fhir.Model.AppointmentResponse FhirAppointmentResponse { get; set; }

    [Display(Name = "Start")] public string Start { set; get; }
    [Display(Name = "End")] public string End { set; get; }
    [Display(Name = "Participant Type")] public string ParticipantType { set; get; }
    [Display(Name = "Participant Status")] public string ParticipantStatus { set; get; }
    [Display(Name = "Comment")] public string Comment { set; get; }
    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Appointment { set; get; }
    [Display(Name = "Appointment")] public string AppointmentStr => ToStringHelper.ResourceToCellString(Appointment);

    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Actor { set; get; }
    [Display(Name = "Actor")] public string ActorStr => ToStringHelper.ResourceToCellString(Actor);
}

/// <summary>
/// Has only flat string columns and keeps no references.
/// </summary>
public class AuditEventDto : BaseDto
{
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.AuditEvent FhirAuditEvent { get; set; }

    [Display(Name = "Type")] public string Type { set; get; }
    [Display(Name = "SubType")] public string SubType { set; get; }
    [Display(Name = "Action")] public string Action { set; get; }
    [Display(Name = "Period")] public string Period { set; get; }
    [Display(Name = "Recorded")] public string Recorded { set; get; }
    [Display(Name = "Outcome")] public string Outcome { set; get; }
}

/// <summary>
/// Subject and Author are single references.
/// </summary>
public class BasicDto : BaseDto
{
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.Basic FhirBasic { get; set; }

    [Display(Name = "Code")] public string Code { set; get; }
    [Display(Name = "Created")] public string Created { set; get; }
    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Subject { set; get; }
    [Display(Name = "Subject")] public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);

    [Display(AutoGenerateField = false)] public ReferenceDetailsDto Author { set; get; }
    [Display(Name = "Author")] public string AuthorStr => ToStringHelper.ResourceToCellString(Author);
}

/// <summary>
/// Data is a plain string column, and SecurityContext is a single hidden reference shown as text.
/// </summary>
public class BinaryDto : BaseDto
{
    [Display(AutoGenerateField = false)] public Hl7.Fhir.Model.Binary FhirBinary { get; set; }

    [Display(Name = "Content Type")] public string ContentType { set; get; }
    [Display(Name = "Data")] public string Data { set; get; }
    [Display(AutoGenerateField = false)] public ReferenceDetailsDto SecurityContext { set; get; }

    [Display(Name = "Security Context")]
    public string SecurityContextStr => ToStringHelper.ResourceToCellString(SecurityContext);
}
