/*
 * Gathers MedicinalProductAuthorization resources into a private list and offers two outputs from
 * it. SerializeData writes the whole list as one JSON array. MapToDto walks the list in insertion
 * order and builds one flattened row per resource, keeping the resource itself on the row. Nothing
 * is ever removed, so both outputs cover every resource added so far, duplicates included.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects MedicinalProductAuthorization resources and maps each to one
    /// MedicinalProductAuthorizationDto row or serializes the list to JSON.
    /// </summary>
    public class FhirDataMedicinalProductAuthorization : IFhirDataObj
    {
        /// <summary>
        /// This list is the only state: AddResource fills it, and both output methods read it.
        /// </summary>
        private List<MedicinalProductAuthorization> MedicinalProductAuthorizations { get; set; }

        public FhirDataMedicinalProductAuthorization()
        {
            // Created up front so that, before any resource is added, SerializeData yields an
            // empty array and MapToDto yields no rows.
            MedicinalProductAuthorizations = new List<MedicinalProductAuthorization>();
        }

        /// <summary>
        /// Only MedicinalProductAuthorization is stored; other types return false.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            // A null resource fails this type test and also returns false.
            if (resource is MedicinalProductAuthorization item)
            {
                MedicinalProductAuthorizations.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(MedicinalProductAuthorizations, typeof(List<MedicinalProductAuthorization>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            // Country and Jurisdiction are lists joined into one cell each, while Status is a
            // single concept.
            foreach (var item in MedicinalProductAuthorizations)
            {
                // make dto
                var dto = new MedicinalProductAuthorizationDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicinalProductAuthorization,
                    FhirMedicinalProductAuthorization = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Country = ToStringHelper.CodeableConceptsListToCellString(item.Country),
                    Jurisdiction = ToStringHelper.CodeableConceptsListToCellString(item.Jurisdiction),
                    Status = ToStringHelper.CodeableConceptToCellString(item.Status),
                };

                // Rows keep the list order, so the third row comes from the third resource that
                // was added.
                retList.Add(dto);
            }

            return retList;
        }

    }
}
