/*
 * Pairs a CarePlan resource with plain text fields only, such as Status, Intent, Desciption and
 * Period, each held as a string and set by the caller.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto
{

    public class CarePlanDto : BaseDto
    {
        public CarePlan FhirCarePlan { get; set; }
        public string Status { get; set; }
        public string Intent { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Desciption { get; set; }
        public string Period { get; set; }

    }
}
