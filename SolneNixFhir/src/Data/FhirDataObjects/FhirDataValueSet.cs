using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
	/// <summary>
	/// Class implements conversion of Resource object to Dto list
	/// </summary>
	public class FhirDataValueSet : IFhirDataObj
	{
		/// <summary>
		/// list of value sets
		/// </summary>
		private List<Hl7.Fhir.Model.ValueSet> ValueSets { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataValueSet()
		{
			ValueSets = new List<Hl7.Fhir.Model.ValueSet>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Null or non-ValueSet input returns false without changing the list.
			if (resource is not Hl7.Fhir.Model.ValueSet obj)
			{
				return false;
			}

			ValueSets.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// Every stored ValueSet is written in insertion order using the supplied options.
			return JsonSerializer.Serialize(ValueSets, ValueSets.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in ValueSets)
			{
				var dto = new ValueSetDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.ValueSet,
					FhirValueSet = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					Identifiers = ToStringHelper.IdentifierToString(resource.Identifier),
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Name = resource.Name,
					Title = resource.Title,
					Status = resource.Status?.ToString(),
					Date = resource.Date,
					Description = resource.Description?.ToString()
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
