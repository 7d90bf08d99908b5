/*
 * Collects MedicinalProduct resources, serializes them as one JSON array, and maps each one to a
 * MedicinalProductDto. The mapping is reduced to ids, last-update time, type, domain and a single
 * name, with the full resource kept on the DTO.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataMedicinalProduct : IFhirDataObj
    {
        private List<MedicinalProduct> MedicinalProducts { get; set; }

        public FhirDataMedicinalProduct()
        {
            MedicinalProducts = new List<MedicinalProduct>();
        }

        public bool AddResource(Resource resource)
        {
            if (resource is MedicinalProduct item)
            {
                MedicinalProducts.Add(item);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(MedicinalProducts, typeof(List<MedicinalProduct>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retList = new List<BaseDto>();

            // Domain is a single Coding, so it is wrapped in a one-element list to reuse the list
            // formatter, even when it is null. Name takes only the ProductName of the first name
            // entry. When the list is null or empty, Name is null, and any further names are
            // ignored.
            foreach (var item in MedicinalProducts)
            {
                // make dto
                var dto = new MedicinalProductDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.MedicinalProduct,
                    FhirMedicinalProduct = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    Identifiers = ToStringHelper.IdentifierToString(item.Identifier),

                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Type = ToStringHelper.CodeableConceptToCellString(item.Type),
                    Domain = ToStringHelper.CodingListToCellString(new() { item.Domain }),
                    Name = item.Name?.FirstOrDefault()?.ProductName,
                };

                retList.Add(dto);
            }

            return retList;
        }

    }
}
