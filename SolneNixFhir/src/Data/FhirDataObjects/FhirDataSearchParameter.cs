/*
 * Accumulates SearchParameter resources and exposes them as a JSON array or as SearchParameterDto
 * objects. AddResource appends matching resources to the private list, and the two output methods
 * read that list without changing it. In the mapping, the Target and Base collections are reduced
 * to one string each. Optional values are turned into strings only when they are present.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Linq;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public  class FhirDataSearchParameter :IFhirDataObj
    {
        #region  Searchparameter Properties

        private List<SearchParameter> SearchParameters { get; set; }

        #endregion
        

        public FhirDataSearchParameter()
        {
            SearchParameters = new List<SearchParameter>();
        }
        #region Add to searchparameter
        /// <summary>
        /// Rejects null and other resource types with false. Accepted parameters are appended
        /// without any duplicate check.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SearchParameter)
            {
                SearchParameters.Add(resource as SearchParameter);
                return true;
            }
            return false;
        }
        #endregion
        #region convert to json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SearchParameters, opts);
        }
        #endregion

        #region map tot dto
        public List<BaseDto> MapToDto()
        {
            // Result list, filled with one entry per stored search parameter in the order they
            // were added.
            var BaseDto = new List<BaseDto>();
            foreach (var searchParameter in SearchParameters)
            {
                // For Target and Base, each element is turned into a string, the strings are
                // collected into a List, that list goes to ListToCellString, and ToString is
                // called on its result. If Target is absent, ?. makes the bracketed expression
                // null, and that null is what ListToCellString receives. Description, Purpose and
                // Type use ?.ToString(), so absent values stay null. No Identifiers value is set
                // here.
                SearchParameterDto searchFrameworDto = new SearchParameterDto
                {
                    ID = searchParameter.Id,
                    FhirObjectType = FhirObjectType.SearchParameter,
                    FhirSearchParameter = searchParameter,
                    BaseResource = searchParameter,
                    FhirId = searchParameter.Id,
                    LastUpdated = searchParameter.Meta?.LastUpdated?.DateTime,
                    Name = searchParameter.Name,
                    Status = searchParameter.Status?.ToString(),
                    Code = searchParameter.Code,
                    Description = searchParameter.Description?.ToString(),
                    Purpose = searchParameter.Purpose?.ToString(),
                    Type = searchParameter.Type?.ToString(),
                    Target = (searchParameter.Target?.Select(a => a.ToString()).ToList()).ListToCellString().ToString(),
                    Base = (searchParameter.Base?.Select(a => a.ToString()).ToList()).ListToCellString().ToString(),
                    Expression = searchParameter.Expression,

                };
                BaseDto.Add(searchFrameworDto);
            }
            return BaseDto;
        }
        #endregion

    }
}
