/*
 * Wraps one Hl7 FHIR InsurancePlan with its status, type, name and period as strings. The single
 * OwnedBy reference is rendered by ToStringHelper.ResourceToCellString, and the CoverageArea list
 * by ResourcesToCellString, both recomputed on each read.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class InsurancePlanDto : BaseDto
    {
        public InsurancePlan FhirInsurancePlan { set; get; }
        public string Status { set; get; }
        public string Type { set; get; }
        public string Name { set; get; }
        public string Period { set; get; }
        public ReferenceDetailsDto OwnedBy { set; get; }

        [Display(Name = "OwnedBy")]
        public string OwnedByStr => ToStringHelper.ResourceToCellString(OwnedBy);
        public List<ReferenceDetailsDto> CoverageArea { set; get; }

        [Display(Name = "CoverageArea")]
        public string CoverageAreaStr => ToStringHelper.ResourcesToCellString(CoverageArea);
    }
}
