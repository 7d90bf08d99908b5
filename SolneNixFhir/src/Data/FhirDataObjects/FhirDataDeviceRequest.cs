/*
 * Collects DeviceRequest resources into a private list and later emits them as a JSON array or as
 * DeviceRequestDto rows. AddResource is the only way in. SerializeData and MapToDto only read the
 * list, so they can be called in any order and more than once.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDeviceRequest : IFhirDataObj
    {
        private List<DeviceRequest> DeviceRequests { get; set; }
        public FhirDataDeviceRequest()
        {
            DeviceRequests = new List<DeviceRequest>();
        }
        /// <summary>
        /// A resource of any other type, or null, is refused with false, so nothing but
        /// DeviceRequest objects ever reach the list.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is DeviceRequest deviceRequest)
            {
                DeviceRequests.Add(deviceRequest);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(DeviceRequests, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in DeviceRequests)
            {
                // Occurrence is a FHIR choice element, so whatever concrete type it holds is
                // passed to the generic data-type formatter. Status, Intent and Priority map to
                // enum member names, or null when unset.
                var newRecord = new DeviceRequestDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.DeviceRequest,
                    FhirDeviceRequest = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    Status = rec.Status?.ToString(),
                    Intent = rec.Intent?.ToString(),
                    Priority = rec.Priority?.ToString(),
                    Occurence = ToStringHelper.DataTypeObjectToString(rec.Occurrence),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(rec.Subject),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(rec.Encounter),
                };
                // Rows follow insertion order, one per request.
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
