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
	public class FhirDataTerminologyCapabilities : IFhirDataObj
	{
		/// <summary>
		/// list of terminology capabilitiess
		/// </summary>
		private List<Hl7.Fhir.Model.TerminologyCapabilities> TerminologyCapabilitiess { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataTerminologyCapabilities()
		{
			TerminologyCapabilitiess = new List<Hl7.Fhir.Model.TerminologyCapabilities>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// A null resource or any other resource type fails the pattern match and is reported
			// as false.
			if (resource is not Hl7.Fhir.Model.TerminologyCapabilities obj)
			{
				return false;
			}

			TerminologyCapabilitiess.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// The runtime type of the list decides the serialized shape, so every stored
			// TerminologyCapabilities is written out in insertion order.
			return JsonSerializer.Serialize(TerminologyCapabilitiess, TerminologyCapabilitiess.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in TerminologyCapabilitiess)
			{
				// Only top-level descriptive fields are copied; there are no identifiers or
				// references for this type here.
				var dto = new TerminologyCapabilitiesDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.TerminologyCapabilities,
					FhirTerminologyCapabilities = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Status = resource.Status?.ToString(),
					Name = resource.Name,
					Version = resource.Version,
					Publisher = resource.Publisher,
					Title = resource.Title
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
