/*
 * Collects ExampleScenario resources through AddResource, which rejects every other type with
 * false. A caller can then serialize them all as JSON or map each one to an ExampleScenarioDto.
 * Both outputs share the list and only read it, so the order of calls to SerializeData and
 * MapToDto does not matter.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects ExampleScenario resources; the DTO carries Version and no Title or Description.
    /// </summary>
    public class FhirDataExampleScenario : IFhirDataObj
    {
        /// <summary>
        /// Starts empty and keeps insertion order; adding the same instance twice makes it appear
        /// twice.
        /// </summary>
        private List<ExampleScenario> ExampleScenarios { get; set; }

        public FhirDataExampleScenario()
        {
            ExampleScenarios = new List<ExampleScenario>();
        }

        public bool AddResource(Resource resource)
        {

            // Only ExampleScenario resources are taken; the return value tells the caller whether
            // it was stored.
            if (resource is ExampleScenario obj)
            {
                ExampleScenarios.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Uses the caller's options against the declared list type; the list itself is left
            // untouched.
            return JsonSerializer.Serialize(ExampleScenarios, typeof(List<ExampleScenario>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            // ID and FhirId both come from the resource Id, and Identifiers is built by
            // ToStringHelper.IdentifierToString from the whole Identifier list.
            foreach (var exampleScenario in ExampleScenarios)
            {

                // Version, Date and Publisher are copied unchanged; missing values stay null.
                var fhirDataExampleScenarioDto = new ExampleScenarioDto

                {
                    ID = exampleScenario.Id,
                    FhirObjectType = FhirObjectType.ExampleScenario,
                    FhirExampleScenario = exampleScenario,
                    BaseResource = exampleScenario,
                    FhirId = exampleScenario.Id,
                    Identifiers = ToStringHelper.IdentifierToString(exampleScenario.Identifier),
                    LastUpdated = exampleScenario.Meta?.LastUpdated?.DateTime,
                    Name = exampleScenario.Name,
                    Version = exampleScenario.Version,
                    Status = exampleScenario.Status?.ToString(),
                    Date = exampleScenario.Date,
                    Publisher = exampleScenario.Publisher
                };


                returnList.Add(fhirDataExampleScenarioDto);

            }

            // In each DTO, BaseResource and FhirExampleScenario both refer to the stored resource
            // object.
            return returnList;
        }

    }
}
