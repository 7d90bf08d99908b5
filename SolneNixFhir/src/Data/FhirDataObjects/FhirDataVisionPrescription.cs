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
	public class FhirDataVisionPrescription : IFhirDataObj
	{
		/// <summary>
		/// list of vision prescriptions
		/// </summary>
		private List<Hl7.Fhir.Model.VisionPrescription> VisionPrescriptions { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataVisionPrescription()
		{
			VisionPrescriptions = new List<Hl7.Fhir.Model.VisionPrescription>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Null or non-VisionPrescription input returns false and is not stored.
			if (resource is not Hl7.Fhir.Model.VisionPrescription obj)
			{
				return false;
			}

			VisionPrescriptions.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// Prescriptions are serialized as one JSON array in insertion order.
			return JsonSerializer.Serialize(VisionPrescriptions, VisionPrescriptions.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in VisionPrescriptions)
			{
				var dto = new VisionPrescriptionDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.VisionPrescription,
					FhirVisionPrescription = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					Identifiers = ToStringHelper.IdentifierToString(resource.Identifier),
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Status = resource.Status?.ToString(),
					Created = resource.Created,
					DateWritten = resource.DateWritten,
					Patient = FhirResourceHelper.ReferenceDtoFromObject(resource.Patient)
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
