/*
 * Accumulates DeviceDefinition resources and converts them on demand into JSON or into
 * DeviceDefinitionDto rows. AddResource fills the private list, and SerializeData and MapToDto
 * both read the whole list as it stands when they are called.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDeviceDefinition : IFhirDataObj
    {
        private List<DeviceDefinition> DeviceDefinitions { get; set; }
        public FhirDataDeviceDefinition()
        {
            DeviceDefinitions = new List<DeviceDefinition>();
        }
        /// <summary>
        /// Accepts only DeviceDefinition instances. Every other resource, or null, returns false
        /// and is not stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is DeviceDefinition deviceDefinition)
            {
                DeviceDefinitions.Add(deviceDefinition);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(DeviceDefinitions, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in DeviceDefinitions)
            {
                // Only the first DeviceName entry's Name is kept, or null when that list is empty.
                // Version entries are joined with a bare comma and no space.
                var newRecord = new DeviceDefinitionDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.DeviceDefinition,
                    FhirDeviceDefinition = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    DeviceName = rec.DeviceName.FirstOrDefault()?.Name,
                    Type = ToStringHelper.DataTypeObjectToString(rec.Type),
                    ParentDevice = FhirResourceHelper.ReferenceDtoFromObject(rec.ParentDevice),
                    Version = string.Join(',', rec.Version)
                };
                // Rows keep the order in which the definitions were added.
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
