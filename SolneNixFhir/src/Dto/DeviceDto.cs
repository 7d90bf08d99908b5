/*
 * Pairs a Device resource with status, serial, model, name and type text and three single
 * references: patient, owner and location. Each reference is also exposed as helper-built text.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class DeviceDto : BaseDto
    {
        public Device FhirDevice { get; set; }
        public string Status { get; set; }
        public string StatusReason { get; set; }
        public string SerialNumber { get; set; }
        public string DeviceName { get; set; }
        public string ModelNumber { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Each reference is nullable and independent. Its Str property calls the single-reference
        /// overload when read, so the text tracks the current reference.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

        public ReferenceDetailsDto? Owner { get; set; }
        [Display(Name = "Owner")]
        public string OwnerStr { get { return ToStringHelper.ResourceToCellString(Owner); } }

        public ReferenceDetailsDto? Location { get; set; }
        [Display(Name = "Location")]
        public string LocationStr { get { return ToStringHelper.ResourceToCellString(Location); } }

    }

}
