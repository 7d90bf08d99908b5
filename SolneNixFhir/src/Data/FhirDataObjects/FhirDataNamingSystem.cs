/*
 * Collects NamingSystem resources one at a time and exposes them in two ways: as a JSON array
 * through System.Text.Json, or as a list of NamingSystemDto rows. Both outputs read the same
 * private list, so each reflects every resource added before the call, in the order it was added.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataNamingSystem : IFhirDataObj
    {
        private List<NamingSystem> NamingSystems { get; set; }

        public FhirDataNamingSystem()
        {
            NamingSystems = new List<NamingSystem>();
        }

        /// <summary>
        /// Only a NamingSystem is stored; any other resource type is ignored and false is returned.
        /// There is no duplicate check, so adding one resource twice gives two entries.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is NamingSystem ns)
            {
                NamingSystems.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // Giving the list's runtime type makes the whole list serialize as one JSON array; an
            // empty collector yields "[]".
            return JsonSerializer.Serialize(NamingSystems, NamingSystems.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in NamingSystems)
            {
                // Each row holds the resource itself in two fields and its Id in both ID and
                // FhirId. Absent optional parts such as Meta, Status, Kind or Description become
                // null instead of throwing.
                NamingSystemDto curDto = new NamingSystemDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.NamingSystem,
                    FhirNamingSystem = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Name = item.Name,
                    Status = item.Status?.ToString(),
                    Kind = item.Kind?.ToString(),
                    Date = item.Date,
                    Desciption = item.Description?.ToString()
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
