/*
 * Carries one Hl7 FHIR Encounter plus its fields flattened into strings and reference details for
 * a tabular view. Single references such as Subject and ServiceProvider become cell text through
 * ToStringHelper.ResourceToCellString, and the reference lists go through ResourcesToCellString.
 * Every one of these is recomputed on each read and labelled by a Display attribute. No
 * constructor is declared and no list has an initializer, so each list is null until a caller
 * assigns it.
 */
using System.Collections.Generic;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;
using Hl7.Fhir.Model;
namespace SolneNix.Fhir.Dto
{
    public class EncounterDto : BaseDto
    {
        public Encounter FhirEncounter { set; get; }
        public string Status { set; get; }
        public string StatusHistory { set; get; }
        public string Class { set; get; }
        public string Type { set; get; }
        public string ServiceType { set; get; }
        public string Priority { set; get; }
        /// <summary>
        /// Period and Length are kept as strings, so any formatting they carry is fixed by whoever
        /// sets them.
        /// </summary>
        public string Period { set; get; }
        public string Length { set; get; }
        public string ReasonCode { set; get; }
        public ReferenceDetailsDto Subject { set; get; }
        [Display(Name = "Subject")]
        public string SubjectStr => ToStringHelper.ResourceToCellString(Subject);
        public ReferenceDetailsDto ServiceProvider { set; get; }
        [Display(Name = "ServiceProvider")]
        public string ServiceProviderStr => ToStringHelper.ResourceToCellString(ServiceProvider);
        /// <summary>
        /// Each list below is read through its Str twin at display time rather than being stored as
        /// text, so assigning a new list changes the next DiagnosisStr, ReasonStr and so on.
        /// </summary>
        public List<ReferenceDetailsDto> Diagnosis { set; get; }

        [Display(Name = "Diagnosis")]
        public string DiagnosisStr => ToStringHelper.ResourcesToCellString(Diagnosis);
        public List<ReferenceDetailsDto> Reason { set; get; }

        [Display(Name = "Reason")]
        public string ReasonStr => ToStringHelper.ResourcesToCellString(Reason);
        public List<ReferenceDetailsDto> Appointment { set; get; }

        [Display(Name = "Appointment")]
        public string AppointmentStr => ToStringHelper.ResourcesToCellString(Appointment);
        public List<ReferenceDetailsDto> Participants { set; get; }

        [Display(Name = "Participants")]
        public string ParticipantsStr => ToStringHelper.ResourcesToCellString(Participants);
        public List<ReferenceDetailsDto> Locations { set; get; }

        [Display(Name = "Locations")]
        public string LocationsStr => ToStringHelper.ResourcesToCellString(Locations);
    }
}
