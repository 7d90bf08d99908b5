/*
 * Carries one Hl7 FHIR Immunization with its status, vaccine, lot, site, route, dose, note and
 * reasons flattened to strings. Four single references (Patient, Encounter, Location and
 * Manufacturer) are rendered through ToStringHelper.ResourceToCellString. The two lists,
 * Performers and Reactions, go through ResourcesToCellString. Each Str property is rebuilt on
 * every read and labelled through a Display attribute.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class ImmunizationDto : BaseDto
    {
        public Immunization FhirImmunization { set; get; }
        public string Status { set; get; }
        public string StatusReason { set; get; }
        public string VaccineCode { set; get; }
        public string Occurrance { set; get; }
        public string LotNumber { set; get; }
        public string Site { set; get; }
        public string Route { set; get; }
        /// <summary>
        /// Dose is a string, so any amount and unit arrive already combined as text.
        /// </summary>
        public string Dose { set; get; }
        public string Note { set; get; }
        public string ReasonCode { set; get; }
        public string TargetDisease { set; get; }

        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
        public ReferenceDetailsDto Encounter { set; get; }

        [Display(Name = "Encounter")]
        public string EncounterStr => ToStringHelper.ResourceToCellString(Encounter);
        public ReferenceDetailsDto Location { set; get; }

        [Display(Name = "Location")]
        public string LocationStr => ToStringHelper.ResourceToCellString(Location);
        public ReferenceDetailsDto Manufacturer { set; get; }

        [Display(Name = "Manufacturer")]
        public string ManufacturerStr => ToStringHelper.ResourceToCellString(Manufacturer);
        /// <summary>
        /// Neither list has an initializer here, so both are null until assigned, and their Str
        /// properties pass that null on as is.
        /// </summary>
        public List<ReferenceDetailsDto> Performers { set; get; }

        [Display(Name = "Performers")]
        public string PerformersStr => ToStringHelper.ResourcesToCellString(Performers);
        public List<ReferenceDetailsDto> Reactions { set; get; }

        [Display(Name = "Reactions")]
        public string ReactionsStr => ToStringHelper.ResourcesToCellString(Reactions);

    }
}
