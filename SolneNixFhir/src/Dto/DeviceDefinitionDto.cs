/*
 * Pairs a DeviceDefinition resource with type, device name and version text and one parent device
 * reference.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DeviceDefinitionDto : BaseDto
    {
        public DeviceDefinition FhirDeviceDefinition { get; set; }
        public string Type { get; set; }
        public string DeviceName { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// The Display name here is "ParentDevice" with no space, so this column label matches the
        /// property name.
        /// </summary>
        public ReferenceDetailsDto? ParentDevice { get; set; }
        [Display(Name = "ParentDevice")]
        public string ParentDeviceStr { get { return ToStringHelper.ResourceToCellString(ParentDevice); } }
    }

}
