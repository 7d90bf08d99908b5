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
	public class FhirDataTestScript : IFhirDataObj
	{
		/// <summary>
		/// list of test scripts
		/// </summary>
		private List<Hl7.Fhir.Model.TestScript> TestScripts { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataTestScript()
		{
			TestScripts = new List<Hl7.Fhir.Model.TestScript>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Null or non-TestScript input returns false and nothing is stored.
			if (resource is not Hl7.Fhir.Model.TestScript obj)
			{
				return false;
			}

			TestScripts.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// The list is serialized as a whole, in the order the scripts were added.
			return JsonSerializer.Serialize(TestScripts, TestScripts.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in TestScripts)
			{
				var dto = new TestScriptDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.TestScript,
					FhirTestScript = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					Identifiers = ToStringHelper.IdentifierToString(new List<Identifier>() { resource.Identifier }),
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Name = resource.Name,
					Title = resource.Title,
					Status = resource.Status?.ToString(),
					Date = resource.Date,
					Publisher = resource.Publisher
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
