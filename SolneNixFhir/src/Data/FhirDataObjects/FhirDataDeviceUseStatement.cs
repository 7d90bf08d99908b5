/*
 * Gathers DeviceUseStatement resources and turns them into either a JSON array or
 * DeviceUseStatementDto rows. A private list filled by AddResource is the only shared state
 * between the two output methods.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDeviceUseStatement : IFhirDataObj
    {
        private List<DeviceUseStatement> DeviceUseStatements { get; set; }
        public FhirDataDeviceUseStatement()
        {
            DeviceUseStatements = new List<DeviceUseStatement>();
        }
        /// <summary>
        /// Returns true only after appending a DeviceUseStatement. Null or other resource types
        /// return false.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is DeviceUseStatement deviceUseStatement)
            {
                DeviceUseStatements.Add(deviceUseStatement);
                return true;
            }
            return false;
        }
        /// <summary>
        /// With no resources added, this serializes the empty list to "[]".
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(DeviceUseStatements, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in DeviceUseStatements)
            {
                // Timing is a choice element and goes through the generic data-type formatter.
                // RecordedOn is passed through as stored, and Subject becomes one reference DTO.
                var newRecord = new DeviceUseStatementDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.DeviceUseStatement,
                    FhirDeviceUseStatement = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    Status = rec.Status?.ToString(),
                    Timing = ToStringHelper.DataTypeObjectToString(rec.Timing),
                    RecordedOn = rec.RecordedOn,
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(rec.Subject),
                };
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
