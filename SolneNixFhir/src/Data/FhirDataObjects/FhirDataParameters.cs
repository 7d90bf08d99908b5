/*
 * Collects FHIR Parameters resources and maps each one into a ParametersDto or serializes the set
 * to JSON. AddResource appends only Parameters resources to a private list that SerializeData and
 * MapToDto read in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using SolneNix.Common.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataParameters : IFhirDataObj
    {
        private List<Parameters> Parameterss { get; set; }

        public FhirDataParameters()
        {
            Parameterss = new List<Parameters>();
        }

        public bool AddResource(Resource resource)
        {
            // Any other resource type is refused with false and not stored.
            if (resource is Parameters parameters)
            {
                Parameterss.Add(parameters);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Parameterss, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtos = new List<BaseDto>(); 

            foreach (Parameters parameters in Parameterss)
            {
                // Name, Value and Resources are three separate projections over the same top-level
                // parameter entries, each built in entry order. An entry that carries a resource
                // instead of a value contributes a null to the Value list, and an entry without a
                // name contributes a null name. If Parameter is null, each helper receives null
                // instead of a list.
                var parametersDto = new ParametersDto
                {
                    ID = parameters.Id,
                    FhirObjectType = FhirObjectType.Parameters,
                    FhirParameters = parameters,
                    BaseResource = parameters,
                    FhirId = parameters.Id,
                    LastUpdated = parameters.Meta?.LastUpdated?.DateTime,
                    Name = ToStringHelper.ListToCellString(parameters.Parameter?.Select(a => a.Name?.ToString()).ToList()),
                    Value = ToStringHelper.DataTypeListToString(parameters.Parameter?.Select(a => a.Value).ToList()),
                    Resources = FhirResourceHelper.ReferenceDtoFromResourceList(parameters.Parameter?.Select(a => a.Resource).ToList())
                };

                dtos.Add(parametersDto);
            }

            return dtos;
        }


    }
}
