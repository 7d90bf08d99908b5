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
	public class FhirDataVerificationResult : IFhirDataObj
	{
		/// <summary>
		/// list of verification results
		/// </summary>
		private List<Hl7.Fhir.Model.VerificationResult> VerificationResults { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataVerificationResult()
		{
			VerificationResults = new List<Hl7.Fhir.Model.VerificationResult>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Null or non-VerificationResult input is rejected with false.
			if (resource is not Hl7.Fhir.Model.VerificationResult obj)
			{
				return false;
			}

			VerificationResults.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// The list serializes in insertion order; an empty collector yields an empty JSON
			// array.
			return JsonSerializer.Serialize(VerificationResults, VerificationResults.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in VerificationResults)
			{
				// Coded fields are flattened to text through the helper, and the list of targets
				// becomes a list of reference dtos instead of a single one.
				var dto = new VerificationResultDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.VerificationResult,
					FhirVerificationResult = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Status = resource.Status?.ToString(),
					Need = ToStringHelper.DataTypeObjectToString(resource.Need),
					ValidationType = ToStringHelper.DataTypeObjectToString(resource.ValidationType),
					NextScheduled = resource.NextScheduled?.ToString(),
					FailureAction = ToStringHelper.DataTypeObjectToString(resource.FailureAction),
					Target = FhirResourceHelper.ReferencesDtoFromObjectList(resource.Target)
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
