/*
 * Holds DeviceMetric resources added one by one and produces either a JSON array of them or one
 * DeviceMetricDto per metric. The list is private and created empty by the constructor. Because
 * the collection only grows, repeated calls to the output methods include everything added up to
 * that point.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDeviceMetric : IFhirDataObj
    {
        private List<DeviceMetric> DeviceMetrics { get; set; }
        public FhirDataDeviceMetric()
        {
            DeviceMetrics = new List<DeviceMetric>();
        }
        /// <summary>
        /// The pattern match rejects null and non-DeviceMetric resources with false. Accepted ones
        /// are appended without any duplicate check.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is DeviceMetric deviceMetric)
            {
                DeviceMetrics.Add(deviceMetric);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(DeviceMetrics, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in DeviceMetrics)
            {
                // OperationalStatus and Category are nullable enums, so an unset value maps to
                // null rather than empty text. Source and Parent each become a single reference
                // DTO.
                var newRecord = new DeviceMetricDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.DeviceMetric,
                    FhirDeviceMetric = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    OperationalStatus = rec.OperationalStatus?.ToString(),
                    Category = rec.Category?.ToString(),
                    Type = ToStringHelper.DataTypeObjectToString(rec.Type),
                    Source = FhirResourceHelper.ReferenceDtoFromObject(rec.Source),
                    Parent = FhirResourceHelper.ReferenceDtoFromObject(rec.Parent),
                };
                // Each stored metric contributes exactly one row.
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
