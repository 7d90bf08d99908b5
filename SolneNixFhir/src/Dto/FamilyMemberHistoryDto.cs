/*
 * Wraps one Hl7 FHIR FamilyMemberHistory with its status, name, relationship, age and condition
 * flattened to strings. Its Patient reference is rendered on each read by
 * ToStringHelper.ResourceToCellString through PatientStr.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class FamilyMemberHistoryDto : BaseDto
    {
        public FamilyMemberHistory FhirFamilyMemberHistory { set; get; }
        public string Status { set; get; }
        public string Name { set; get; }
        public string Relationship { set; get; }
        public string Age { set; get; }
        public string Condition { set; get; }

        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
    }
}
