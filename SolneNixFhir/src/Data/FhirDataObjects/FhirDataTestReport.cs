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
	public class FhirDataTestReport : IFhirDataObj
	{
		/// <summary>
		/// list of test reports
		/// </summary>
		private List<Hl7.Fhir.Model.TestReport> TestReports { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public FhirDataTestReport()
		{
			TestReports = new List<Hl7.Fhir.Model.TestReport>();
		}

		/// <summary>
		/// Add resource to internal list
		/// </summary>
		/// <param name="resource"></param>
		/// <returns>true (success) / false (failure)</returns>
		public bool AddResource(Resource resource)
		{
			// Null or non-TestReport input returns false and leaves the list unchanged.
			if (resource is not Hl7.Fhir.Model.TestReport obj)
			{
				return false;
			}

			TestReports.Add(obj);
			return true;

		}

		/// <summary>
		/// Serialize internal list of resources
		/// </summary>
		/// <param name="opts">json options (indentation, etc.)</param>
		/// <returns></returns>
		public string SerializeData(JsonSerializerOptions opts)
		{
			// Resources are serialized in the order they were added.
			return JsonSerializer.Serialize(TestReports, TestReports.GetType(), opts);
		}

		/// <summary>
		/// Map resource to dto object
		/// </summary>
		/// <returns></returns>
		public List<BaseDto> MapToDto()
		{
			var output = new List<BaseDto>(); 
			foreach (var resource in TestReports)
			{
				var dto = new TestReportDto()
				{
					ID = resource.Id,
					FhirObjectType = FhirObjectType.TestReport,
					FhirTestReport = resource,
					BaseResource = resource,
					FhirId = resource.Id,
					Identifiers = ToStringHelper.IdentifierToString(new List<Identifier>() { resource.Identifier }),
					LastUpdated = resource.Meta?.LastUpdated?.DateTime,
					Status = resource.Status?.ToString(),
					Result = resource.Result?.ToString(),
					Name = resource.Name,
					Score = resource.Score?.ToString(),
					Tester = resource.Tester,
					TestScript = FhirResourceHelper.ReferenceDtoFromObject(resource.TestScript)
				};
				output.Add(dto);
			}
			return output;
		}


	}
}
