/*
 * Collects Linkage resources and produces JSON or LinkageDto rows from them. AddResource stores
 * only Linkage instances, in arrival order, in a private list. SerializeData and MapToDto read
 * that list, so both see every resource accepted before the call.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataLinkage : IFhirDataObj
    {
        private List<Linkage> Linkages { get; set; }

        public FhirDataLinkage()
        {
            Linkages = new List<Linkage>();
        }

        /// <summary>
        /// Other resource types return false and are not stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Linkage lnk)
            {
                Linkages.Add(lnk);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Linkages, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fl in Linkages)
            {
                // Type and Item are both projected from fl.Item in the same order, so their
                // positions match. For example, two items give two types and two references at the
                // same indexes. Active uses ?., so an unset value maps to null.
                var lnk = new LinkageDto
                {
                    ID = fl.Id,
                    FhirObjectType = Enums.FhirObjectType.Linkage,
                    FhirLinkage = fl,
                    BaseResource = fl,
                    FhirId = fl.Id,
                    LastUpdated = fl.Meta?.LastUpdated?.DateTime,
                    Active = fl.Active?.ToString(),
                    Author = fl.Author.ReferenceDtoFromObject(),
                    Type = fl.Item.Select(a => a.Type.ToString()).ToList().ListToCellString(),
                    Item = fl.Item.Select(a => a.Resource).ToList().ReferencesDtoFromObjectList()
                };

                retVal.Add(lnk);
            }

            return retVal;
        }
    }
}
