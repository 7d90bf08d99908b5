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
	public class FhirDataTask : IFhirDataObj
	{
		/// <summary>
		/// list of tasks
		/// </summary>
		private List<Hl7.Fhir.Model.Task> Tasks { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataTask()
		{
			Tasks = new List<Hl7.Fhir.Model.Task>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Anything that is not a Task, including null, is rejected without being stored, so
			// callers can offer every resource to each collector and keep the one that accepts it.
			if (resource is not Hl7.Fhir.Model.Task obj)
			{
				return false;
			}

			Tasks.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// Passing the runtime list type serializes the whole List of Task objects with the
			// caller's options; an empty list yields an empty JSON array.
			return JsonSerializer.Serialize(Tasks, Tasks.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in Tasks)
			{
				// The Task object is kept on the dto twice, as FhirTask and BaseResource, so both
				// point at the same instance held in this list.
				var dto = new TaskDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.Task,
					FhirTask = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					Identifiers = ToStringHelper.IdentifierToString(resource.Identifier),
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Status = resource.Status?.ToString(),
					Intent = resource.Intent?.ToString(),
					Code = ToStringHelper.DataTypeObjectToString(resource.Code),
					BusinessStatus = ToStringHelper.DataTypeObjectToString(resource.BusinessStatus),
					Description = resource.Description,
					Input = resource.Input?.Count > 0 ? resource.Input?.Count.ToString(): String.Empty,
					Output = resource.Output?.Count > 0 ? resource.Output?.Count.ToString() : String.Empty,
					Encounter = FhirResourceHelper.ReferenceDtoFromObject(resource.Encounter),
					Owner = FhirResourceHelper.ReferenceDtoFromObject(resource.Owner),
					Requester = FhirResourceHelper.ReferenceDtoFromObject(resource.Requester)
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
