/*
 * Collects Schedule resources and turns them into a JSON array or into ScheduleDto objects.
 * AddResource filters by type and appends to the private list, which SerializeData and MapToDto
 * then read in insertion order. Category, type and specialty lists, the planning horizon and the
 * actor references are each flattened by helpers before they reach the DTO.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataSchedule : IFhirDataObj
    {
        #region Pproperties on schedule
        private List<Schedule> Schedules { get; set; }

        #endregion

        
        public FhirDataSchedule()
        {
            Schedules = new List<Schedule>();
        }
        #region Add to schedule
        /// <summary>
        /// A null or non-Schedule resource gives false and leaves the list unchanged.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Schedule)
            {
                Schedules.Add(resource as Schedule);
                return true;
            }
            return false;
        }
        #endregion

        #region Convert to json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Schedules, opts);
        }
        #endregion

        #region map to dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (Schedule schedule in Schedules)
            {
                // Active is a nullable boolean, so ?.ToString() yields "True" or "False" when it
                // is set and null when it is absent. ServiceCategory, ServiceType and Specialty
                // are CodeableConcept lists, each collapsed by CodeableConceptsListToCellString.
                // The Actor reference list goes through ReferencesDtoFromObjectList.
                ScheduleDto scheduleDto = new ScheduleDto
                {
                    ID = schedule.Id,
                    FhirObjectType = FhirObjectType.Schedule,
                    FhirSchedule = schedule,
                    BaseResource = schedule,
                    FhirId = schedule.Id,
                    Identifiers = schedule.Identifier.IdentifierToString(),
                    LastUpdated = schedule.Meta?.LastUpdated?.DateTime,
                    Active = schedule.Active?.ToString(),
                    ServiceCategory = schedule.ServiceCategory.CodeableConceptsListToCellString(),
                    ServiceType = schedule.ServiceType.CodeableConceptsListToCellString(),
                    Specialty = schedule.Specialty.CodeableConceptsListToCellString(),
                    PlanningHorizon = schedule.PlanningHorizon.DataTypeObjectToString(),
                    Comment = schedule.Comment,
                    Actor = schedule.Actor.ReferencesDtoFromObjectList()
                };
                output.Add(scheduleDto);
            }
            return output;
        }
        #endregion
    }
}
