/*
 * Pairs a DeviceMetric resource with operational status, type and category text and two single
 * references, source and parent.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{
    public class DeviceMetricDto : BaseDto
    {
        public DeviceMetric FhirDeviceMetric { get; set; }
        public string OperationalStatus { get; set; }
        public string Type { get; set; }
        public string Category { get; set; }

        /// <summary>
        /// SourceStr and ParentStr hold no state of their own; each read passes the current
        /// reference to the helper.
        /// </summary>
        public ReferenceDetailsDto? Source { get; set; }
        [Display(Name = "Source")]
        public string SourceStr { get { return ToStringHelper.ResourceToCellString(Source); } }

        public ReferenceDetailsDto? Parent { get; set; }
        [Display(Name = "Parent")]
        public string ParentStr { get { return ToStringHelper.ResourceToCellString(Parent); } }
    }

}
