/*
 * Collects FHIR resources of five kinds (Person, PlanDefinition, Practitioner, PractitionerRole,
 * Procedure) into one holder class per kind, and exposes each holder's contents either as a JSON
 * array or as a list of flat DTOs. Every holder follows the same pattern behind IFhirDataObj.
 * AddResource type-tests an incoming Resource and appends it to a private list only when it is
 * that holder's kind. SerializeData and MapToDto then read that whole list, so they reflect only
 * the resources added before the call. Nothing removes entries, and a resource added twice appears
 * twice in both outputs.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using Newtonsoft.Json.Serialization;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using Enum = System.Enum;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holder for Person resources; the list is created empty in the constructor, so the other
    /// members never see a null list.
    /// </summary>
    public class FhirDataPerson : IFhirDataObj
    {
        private List<Person> Persons { get; set; }
        public FhirDataPerson()
        {
            Persons = new List<Person> { };
        }

        /// <summary>
        /// Returns true and stores the resource only when it is a Person; any other type, and a
        /// null argument, returns false and leaves the list unchanged, so the result tells the
        /// caller whether this holder took the resource.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Person person)
            {
                Persons.Add(person);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Writes the whole list as one JSON array using the caller's options, in the order
            // resources were added; with nothing added the result is an empty array.
            return JsonSerializer.Serialize(Persons, typeof(List<Person>), opts);
        }


        /// <summary>
        /// Produces one PersonDto per stored Person, in list order, keeping the Person itself in
        /// both FhirPerson and BaseResource so later code can reach the full resource alongside the
        /// flattened strings. ID and FhirId both carry the resource Id. Only the first HumanName is
        /// used, and a missing Name list passes null to the helper. Active and Gender become the
        /// .NET ToString of the bool or enum member, for example true gives "True", and an unset
        /// value gives null. LastUpdated is null when Meta or its LastUpdated is absent; taking
        /// .DateTime keeps the clock time and drops the offset. BirthDate is copied as the raw FHIR
        /// string.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> outList = new List<BaseDto>();
            foreach (Person person in Persons)
            {
                var pr = new PersonDto
                {
                    ID = person.Id,
                    FhirObjectType = FhirObjectType.Person,
                    FhirPerson = person,
                    BaseResource = person,
                    FhirId = person.Id,
                    Identifiers = ToStringHelper.IdentifierToString(person.Identifier),
                    LastUpdated = person.Meta?.LastUpdated?.DateTime,
                    Name = ToStringHelper.HumanNameToString(person.Name?.FirstOrDefault()),
                    Address = ToStringHelper.AddressToString(person.Address),
                    Active = person.Active.HasValue ? person.Active.Value.ToString() : null,
                    Gender = person.Gender.HasValue ? person.Gender.Value.ToString() : null,
                    BirthDate = person.BirthDate,
                    ManagingOrganization = FhirResourceHelper.ReferenceDtoFromObject(person.ManagingOrganization)
                };
                outList.Add(pr);
            }
            return outList;
        }
    }

    /// <summary>
    /// Holder for PlanDefinition resources, with the same add, serialize and map contract as the
    /// Person holder.
    /// </summary>
    public class FhirDataPlanDefinition : IFhirDataObj
    {
        private List<PlanDefinition> PlanDefinitions { get; set; }
        public FhirDataPlanDefinition()
        {
            PlanDefinitions = new List<PlanDefinition> { };
        }

        public bool AddResource(Resource resource)
        {
            if (resource is PlanDefinition planDefinition)
            {
                PlanDefinitions.Add(planDefinition);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(PlanDefinitions, typeof(List<PlanDefinition>), opts);
        }
        /// <summary>
        /// Produces one PlanDefinitionDto per stored PlanDefinition. Status becomes the enum member
        /// name, or null when unset, and Type is flattened by the codeable-concept helper.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> outList = new List<BaseDto>();
            foreach (PlanDefinition planDefinition in PlanDefinitions)
            {
                var pd = new PlanDefinitionDto
                {
                    ID = planDefinition.Id,
                    FhirObjectType = FhirObjectType.PlanDefinition,
                    FhirPlanDefinition = planDefinition,
                    BaseResource = planDefinition,
                    FhirId = planDefinition.Id,
                    Identifiers = ToStringHelper.IdentifierToString(planDefinition.Identifier),
                    LastUpdated = planDefinition.Meta?.LastUpdated?.DateTime,
                    Status = planDefinition.Status.HasValue ? planDefinition.Status.Value.ToString() : null,
                    Type = ToStringHelper.CodeableConceptToCellString(planDefinition.Type),
                    Name = planDefinition.Name,
                    Title = planDefinition.Title,
                    Description = planDefinition.Description,
                    Purpose = planDefinition.Purpose
                    
                };

                // Subject is a choice element, so only the reference form is mapped; a subject
                // given in any other form leaves the DTO's Subject unset.
                if (planDefinition.Subject is ResourceReference refr)
                {
                    pd.Subject = FhirResourceHelper.ReferenceDtoFromObject(refr);
                }

                outList.Add(pd);
            }
            return outList;
        }
    }

    /// <summary>
    /// Holder for Practitioner resources, with the same add, serialize and map contract as the
    /// other holders.
    /// </summary>
    public class FhirDataPractitioner : IFhirDataObj
    {
        private List<Practitioner> Practitioners { get; set; }
        public FhirDataPractitioner()
        {
            Practitioners = new List<Practitioner> { };
        }

        public bool AddResource(Resource resource)
        {
            if (resource is Practitioner practitioner)
            {
                Practitioners.Add(practitioner);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Practitioners, typeof(List<Practitioner>), opts);
        }
        /// <summary>
        /// Unlike the Person mapping, this passes every HumanName to the helper and converts
        /// BirthDate through DateHelper rather than copying the string. Qualification keeps only
        /// each entry's Code, and a null Qualification list reaches the helper as null.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> outList = new List<BaseDto>();
            foreach (Practitioner practitioner in Practitioners)
            {
                var pr = new PractitionerDto
                {
                    ID = practitioner.Id,
                    FhirObjectType = FhirObjectType.Practitioner,
                    FhirPractitioner = practitioner,
                    BaseResource = practitioner,
                    FhirId = practitioner.Id,
                    Identifiers = ToStringHelper.IdentifierToString(practitioner.Identifier),
                    LastUpdated = practitioner.Meta?.LastUpdated?.DateTime,
                    Active = practitioner.Active.HasValue ? practitioner.Active.Value.ToString() : null,
                    Name = ToStringHelper.HumanNamesToCellString(practitioner.Name),
                    Telecom = ToStringHelper.ContactListToCellString(practitioner.Telecom),
                    Address = ToStringHelper.AddressToString(practitioner.Address),
                    Gender = practitioner.Gender.HasValue ? practitioner.Gender.Value.ToString() : null,
                    BirthDate = DateHelper.DateFromFhirDateString(practitioner.BirthDate),
                    Communication = ToStringHelper.CodeableConceptsListToCellString(practitioner.Communication),
                    Qualification = ToStringHelper.CodeableConceptsListToCellString(practitioner.Qualification?.Select(a => a.Code).ToList())
                };
                // Each photo becomes a DocumentDto whose ParentId is the DTO's ID, which ties the
                // attachment back to this practitioner. Photos without a Url are dropped.
                foreach (var photo in practitioner.Photo)
                {
                    var doc = new DocumentDto
                    {
                        ParentId = pr.ID,
                        Url = photo.Url,
                        ContentType = photo.ContentType
                    };
                    if(!String.IsNullOrEmpty(doc.Url)) pr.Documents.Add(doc);

                }
                // Built after the loop, so the Photo cell summarises exactly the documents kept
                // above; moving it before the loop would give a summary without the photos.
                pr.Photo = ToStringHelper.AttachementsListToCellString(pr.Documents);
                outList.Add(pr);
            }

            return outList;
        }
    }
    /// <summary>
    /// Holder for PractitionerRole resources, with the same add, serialize and map contract as the
    /// other holders.
    /// </summary>
    public class FhirDataPractitionerRole : IFhirDataObj
    {
        private List<PractitionerRole> PractitionerRoles { get; set; }
        public FhirDataPractitionerRole()
        {
            PractitionerRoles = new List<PractitionerRole> { };
        }

        public bool AddResource(Resource resource)
        {
            if (resource is PractitionerRole practitionerRole)
            {
                PractitionerRoles.Add(practitionerRole);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(PractitionerRoles, typeof(List<PractitionerRole>), opts);
        }
        /// <summary>
        /// Produces one PractitionerRoleDto per stored role. Period is flattened by the general
        /// data-type helper, Code and Specialty by the list helper, and the practitioner and
        /// organization links become reference DTOs.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> outList = new List<BaseDto>();
            foreach (PractitionerRole practitionerRole in PractitionerRoles)
            {
                var pr = new PractitionerRoleDto
                {
                    ID = practitionerRole.Id,
                    FhirObjectType = FhirObjectType.PractitionerRole,
                    FhirPractitionerRole = practitionerRole,
                    BaseResource = practitionerRole,
                    FhirId = practitionerRole.Id,
                    Identifiers = ToStringHelper.IdentifierToString(practitionerRole.Identifier),
                    LastUpdated = practitionerRole.Meta?.LastUpdated?.DateTime,
                    Active = practitionerRole.Active.HasValue ? practitionerRole.Active.Value.ToString() : null,
                    Period = ToStringHelper.DataTypeObjectToString(practitionerRole.Period),
                    Code = ToStringHelper.CodeableConceptsListToCellString(practitionerRole.Code),
                    Specialty = ToStringHelper.CodeableConceptsListToCellString(practitionerRole.Specialty),
                    Practitioner = FhirResourceHelper.ReferenceDtoFromObject(practitionerRole.Practitioner),
                    Organization = FhirResourceHelper.ReferenceDtoFromObject(practitionerRole.Organization)
                };
                outList.Add(pr);
            }
            return outList;
        }
    }

    /// <summary>
    /// Holder for Procedure resources, with the same add, serialize and map contract as the other
    /// holders.
    /// </summary>
    public class FhirDataProcedure : IFhirDataObj
    {
        private List<Procedure> Procedures { get; set; }
        public FhirDataProcedure()
        {
            Procedures = new List<Procedure> { };
        }

        public bool AddResource(Resource resource)
        {
            if (resource is Procedure procedure)
            {
                Procedures.Add(procedure);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Procedures, typeof(List<Procedure>), opts);
        }

        /// <summary>
        /// Produces one ProcedureDto per stored Procedure. Single choice-type or coded values, such
        /// as Performed, Code and Outcome, go through DataTypeObjectToString, and repeating
        /// codeable concepts go through the list helper. Notes are reduced to their text, and a
        /// missing Note list gives the helper null. Multi-valued references become reference DTO
        /// lists, and single references become one reference DTO each. For performers only the
        /// Actor reference of each entry is kept, so no other performer field reaches the DTO.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> ret = new List<BaseDto>();
            foreach (var p in Procedures)
            {
                var d = new ProcedureDto
                {
                    ID = p.Id,
                    FhirObjectType = FhirObjectType.Procedure,
                    FhirProcedure = p,
                    BaseResource = p,
                    FhirId = p.Id,
                    Identifiers = ToStringHelper.IdentifierToString(p.Identifier),
                    LastUpdated = p.Meta?.LastUpdated?.DateTime,
                    Status = p.Status.HasValue ? p.Status.Value.ToString() : null,
                    StatusReason = ToStringHelper.DataTypeObjectToString(p.StatusReason),
                    Code = ToStringHelper.DataTypeObjectToString(p.Code),
                    Category = ToStringHelper.DataTypeObjectToString(p.Category),
                    Performed = ToStringHelper.DataTypeObjectToString(p.Performed),
                    ReasonCode = ToStringHelper.CodeableConceptsListToCellString(p.ReasonCode),
                    BodySite = ToStringHelper.CodeableConceptsListToCellString(p.BodySite),
                    Outcome = ToStringHelper.DataTypeObjectToString(p.Outcome),
                    Note = ToStringHelper.ListToCellString(p.Note?.Select(a => a.Text?.ToString()).ToList()),
                    Complication = ToStringHelper.CodeableConceptsListToCellString(p.Complication),
                    FollowUp = ToStringHelper.CodeableConceptsListToCellString(p.FollowUp),
                    BasedOn = FhirResourceHelper.ReferencesDtoFromObjectList(p.BasedOn),
                    PartOf = FhirResourceHelper.ReferencesDtoFromObjectList(p.PartOf),
                    Performer = FhirResourceHelper.ReferencesDtoFromObjectList(p.Performer.Select(a => a.Actor).ToList()),
                    Reason = FhirResourceHelper.ReferencesDtoFromObjectList(p.ReasonReference),
                    Report = FhirResourceHelper.ReferencesDtoFromObjectList(p.Report),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(p.Subject),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(p.Encounter),
                    Asserter = FhirResourceHelper.ReferenceDtoFromObject(p.Asserter),
                    Location = FhirResourceHelper.ReferenceDtoFromObject(p.Location)
                };
                ret.Add(d);
            }
            return ret;
        }
    }
}
