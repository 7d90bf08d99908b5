/*
 * Collects FHIR List resources and emits them as JSON or as ListDto rows. AddResource keeps only
 * List instances in a private collection, and SerializeData and MapToDto read it in insertion
 * order. The DTOs reference the stored resources rather than copies, so edits made through them
 * show up in later serialization.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataList : IFhirDataObj
    {
        /// <summary>
        /// The element type here is Hl7.Fhir.Model.List, the FHIR resource, not a collection class.
        /// </summary>
        private List<List> Lists { get; set; }

        public FhirDataList()
        {
            Lists = new List<List>();
        }

        /// <summary>
        /// Returns false and stores nothing for a resource that is not a FHIR List.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is List lst)
            {
                Lists.Add(lst);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Lists, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fl in Lists)
            {
                // Entry keeps only each entry's Item reference, and an empty Entry passes an empty
                // list to the helper. Status and Mode use ?., so unset values become null.
                var lst = new ListDto
                {
                    ID = fl.Id,
                    FhirObjectType = Enums.FhirObjectType.List,
                    FhirList = fl,
                    BaseResource = fl,
                    FhirId = fl.Id,
                    LastUpdated = fl.Meta?.LastUpdated?.DateTime,
                    Status = fl.Status?.ToString(),
                    Mode = fl.Mode?.ToString(),
                    Title = fl.Title,
                    Date = fl.Date,
                    Code = fl.Code.DataTypeObjectToString(),
                    Identifiers = fl.Identifier.IdentifierToString(),
                    Entry = fl.Entry.Select(a => a.Item).ToList().ReferencesDtoFromObjectList(),
                    Subject = fl.Subject.ReferenceDtoFromObject(),
                    Encounter = fl.Encounter.ReferenceDtoFromObject()
                };

                retVal.Add(lst);
            }

            return retVal;
        }
    }
}
