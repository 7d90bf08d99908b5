/*
 * Collects ImplementationGuide resources and renders them either as a JSON string or as display
 * DTOs. AddResource keeps only ImplementationGuide instances, in arrival order, in a private list.
 * SerializeData and MapToDto both read that same list, so each one reflects whatever was added
 * before it is called.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;
using Enums = SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataImplementationGuide : IFhirDataObj
    {
        /// <summary>
        /// Duplicates are not filtered, so adding the same guide twice yields two DTOs and two JSON
        /// entries.
        /// </summary>
        private List<ImplementationGuide> ImplementationGuides { get; set; }

        public FhirDataImplementationGuide()
        {
            ImplementationGuides = new List<ImplementationGuide>();
        }

        /// <summary>
        /// Any other resource type gets false and is not stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is ImplementationGuide ig)
            {
                ImplementationGuides.Add(ig);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(ImplementationGuides, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fhirIg in ImplementationGuides)
            {
                // ID and FhirId both take the resource Id. A missing Meta, LastUpdated or Status
                // leaves the matching field null instead of throwing, because of the
                // null-conditional chains.
                var ig = new ImplementationGuideDto
                {
                    ID = fhirIg.Id,
                    FhirObjectType = Enums.FhirObjectType.ImplementationGuide,
                    FhirImplementationGuide = fhirIg,
                    BaseResource = fhirIg,
                    FhirId = fhirIg.Id,
                    LastUpdated = fhirIg.Meta?.LastUpdated?.DateTime,
                    Status = fhirIg.Status?.ToString(),
                    Name = fhirIg.Name,
                    Title = fhirIg.Title,
                    Publisher = fhirIg.Publisher,
                    Description = fhirIg.Description?.ToString()
                };

                // When DependsOn is null, the DTO's DependsOn keeps its default. string.Join over
                // an empty DependsOn gives an empty string. Two dependencies give their two
                // MakeClickableLink results joined as first<br/>second.
                if (fhirIg.DependsOn is not null)
                {
                    ig.DependsOn = string.Join("<br/>",
                        fhirIg.DependsOn.Select(a => a.Uri.MakeClickableLink()));
                }

                retVal.Add(ig);
            }

            return retVal;
        }
    }
}
