/*
 * Pairs a Bundle resource with its type, timestamp and total, all held as strings, and declares no
 * reference properties.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class BundleDto : BaseDto
    {
        public Bundle FhirBundle { get; set; }
        public string Type { get; set; }
        public string Timestamp { get; set; }
        public string Total { get; set; }
    }

}
