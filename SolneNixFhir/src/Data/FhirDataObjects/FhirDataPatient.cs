/*
 * Collects FHIR Patient resources and turns each into a PatientDto row, or serializes the whole
 * set to JSON. AddResource accepts only Patient resources into a private list read by
 * SerializeData and MapToDto. Besides flattening names, addresses, contacts and references to
 * text, MapToDto converts each photo attachment with a URL into a DocumentDto tied to the patient,
 * then rebuilds the Photo cell from those documents. The birth date is parsed through DateHelper
 * rather than copied as text.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Dto.Common;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataPatient : IFhirDataObj
    {
        private List<Patient> Patients { get; set; }

        public FhirDataPatient()
        {
            Patients = new List<Patient>();
        }

        public bool AddResource(Resource resource)
        {
            // Returns false and stores nothing for any resource that is not a Patient.
            if (resource is Patient patient)
            {
                Patients.Add(patient);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Patients, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtos = new List<BaseDto>(); 

            foreach (Patient patient in Patients)
            {
                // Name uses only the first HumanName; any later names are ignored. Photo set here
                // is provisional: it holds the first attachment's Url and is overwritten after the
                // loop below. Gender becomes the text of its value, or null when absent.
                var patientDto = new PatientDto
                {
                    ID = patient.Id,
                    FhirObjectType = FhirObjectType.Patient,
                    FhirPatient = patient,
                    BaseResource = patient,
                    FhirId = patient.Id,
                    Identifiers = ToStringHelper.IdentifierToString(patient.Identifier),
                    Active = patient.Active?.ToString(),
                    Name = ToStringHelper.HumanNameToString(patient.Name?.FirstOrDefault()),
                    Address = ToStringHelper.AddressToString(patient.Address),
                    Telecom = ToStringHelper.ContactListToCellString(patient.Telecom),
                    DateOfBirth = DateHelper.DateFromFhirDateString(patient.BirthDate),
                    Gender = patient.Gender?.ToString(),
                    MaritalStatus = ToStringHelper.DataTypeObjectToString(patient.MaritalStatus),
                    Contacts = ToStringHelper.HumanNamesToCellString(patient.Contact?.Select(a => a.Name)
                        .ToList()),
                    Deceased = ToStringHelper.DataTypeObjectToString(patient.Deceased),
                    Photo = patient.Photo.FirstOrDefault()?.Url,
                    LastUpdated = patient.Meta?.LastUpdated?.DateTime,
                    Physician = FhirResourceHelper.ReferencesDtoFromObjectList(patient.GeneralPractitioner),
                    ManagingOrganization = FhirResourceHelper.ReferenceDtoFromObject(patient.ManagingOrganization)
                };

                // Each photo attachment with a non-empty Url becomes a DocumentDto linked back by
                // ParentId to this patient's ID; one with a null or empty Url is skipped, so three
                // photos where one lacks a Url give two documents.
                foreach (Attachment image in patient.Photo)
                {
                    var newDoc = new DocumentDto
                    {
                        ParentId = patientDto.ID,
                        Url = image.Url,
                        ContentType = image.ContentType
                    };

                    if (!string.IsNullOrEmpty(newDoc.Url))
                    {
                        patientDto.Documents.Add(newDoc);
                    }
                }

                // Replaces the provisional Photo value with a cell string built from the collected
                // documents rather than from the first attachment alone.
                patientDto.Photo = ToStringHelper.AttachementsListToCellString(patientDto.Documents);

                dtos.Add(patientDto);
            }

            return dtos;
        }
    }
}
