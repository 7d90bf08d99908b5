/*
 * Collects Library resources and turns them into JSON or into LibraryDto rows. AddResource admits
 * only Library instances into a private list, and SerializeData and MapToDto read that list in
 * insertion order. Each DTO keeps a reference to its source Library in both FhirLibrary and
 * BaseResource.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataLibrary : IFhirDataObj
    {
        /// <summary>
        /// The list is never cleared, so it grows with every accepted resource for the life of the
        /// object.
        /// </summary>
        private List<Library> Librarys { get; set; }

        public FhirDataLibrary()
        {
            Librarys = new List<Library>();
        }

        /// <summary>
        /// Returns false and keeps nothing when the resource is not a Library.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Library lib)
            {
                Librarys.Add(lib);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Librarys, opts);
        }

        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fl in Librarys)
            {
                // Subject on a Library is a choice element. The as-cast yields null when it holds
                // something other than a ResourceReference or is unset, so the reference helper
                // then receives null. Url is passed through MakeClickableLink, and Type through
                // DataTypeObjectToString.
                var lib = new LibraryDto
                {
                    ID = fl.Id,
                    FhirObjectType = Enums.FhirObjectType.Library,
                    FhirLibrary = fl,
                    BaseResource = fl,
                    FhirId = fl.Id,
                    LastUpdated = fl.Meta?.LastUpdated?.DateTime,
                    Status = fl.Status?.ToString(),
                    Identifiers = fl.Identifier.IdentifierToString(),
                    Name = fl.Name,
                    Title = fl.Title,
                    Url = fl.Url.MakeClickableLink(),
                    Publisher = fl.Publisher,
                    Type = fl.Type.DataTypeObjectToString(),
                    Subject = (fl.Subject as ResourceReference).ReferenceDtoFromObject()
                };

                retVal.Add(lib);
            }

            return retVal;
        }
    }
}
