/*
 * Keeps the Device resources it accepts and exposes them two ways: as a JSON array of the raw
 * resources, or as DeviceDto rows with flattened text fields. Accepted resources go into one
 * private list, and both output methods read that list, so any resource can be added before either
 * is called.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDevice : IFhirDataObj
    {
        private List<Device> Devices { get; set; }
        public FhirDataDevice()
        {
            Devices = new List<Device>();
        }
        /// <summary>
        /// Returns false for anything that is not a Device, including null, so the caller can tell
        /// whether this collector took the resource.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Device device)
            {
                Devices.Add(device);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Devices, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in Devices)
            {
                // Only the Name of the first DeviceName entry is kept, and it is null when the
                // list is null or empty. StatusReason may hold several codes, which are flattened
                // into one cell string.
                var newRecord = new DeviceDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.Device,
                    FhirDevice = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    Status = rec.Status?.ToString(),
                    StatusReason = ToStringHelper.CodeableConceptsListToCellString(rec.StatusReason),
                    SerialNumber = rec.SerialNumber,
                    DeviceName = rec.DeviceName?.FirstOrDefault()?.Name,
                    ModelNumber = rec.ModelNumber,
                    Type = ToStringHelper.CodeableConceptToCellString(rec.Type),
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(rec.Patient),
                    Owner = FhirResourceHelper.ReferenceDtoFromObject(rec.Owner),
                    Location = FhirResourceHelper.ReferenceDtoFromObject(rec.Location),
                };
                ret.Add(newRecord);
            }

            // The result has exactly one entry per stored Device, in the order the devices were
            // added.
            return ret;
        }
    }
}
