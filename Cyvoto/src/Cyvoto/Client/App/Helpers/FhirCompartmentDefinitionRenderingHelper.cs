using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.CompartmentDefinition;

using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using StringBuilder = System.Text.StringBuilder;

namespace Cyvoto.Client.App.Helpers
{
	/// <summary>
	/// A simple helper class for Compartment Definition rendering with the FHIR ViewModel.
    /// It's not the prettiest and is prone to possible regressions between FHIR
    /// version upgrades. This isn't perfect but it works for now.
	/// </summary>
	public static class FhirCompartmentDefinitionRenderingHelper
	{
		/// <summary>
		/// Resource
		/// </summary>
		/// <param name="resources">Resource component</param>
		/// <returns>HTML string</returns>
		public static HtmlString Resource(List<ResourceComponent> resources)
		{
			// The Resources heading is inserted only when at least one non-null resource entry was
			// written.
			StringBuilder sb = new StringBuilder();

			if (resources != null && resources.Any())
			{
				foreach (ResourceComponent resource in resources)
				{
					if (resource != null)
					{
						if (resource.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(resource.Code))).Append("<br/>");
						}

						if (resource.Param != null && resource.Param.Any())
						{
							// The whole Param list is passed to DataTypeObjectToString in one
							// call, producing a single Param line.
							sb.Append(string.Format("<span class='label'>Param:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(resource.Param))).Append("<br/>");
						}

						// Documentation is a plain string, so an empty value is skipped like null,
						// and the text is HTML-encoded directly.
						if (!string.IsNullOrEmpty(resource.Documentation))
						{
							sb.Append(string.Format("<span class='label'>Documentation:</span> {0}", System.Web.HttpUtility.HtmlEncode(resource.Documentation))).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(resource.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Resources</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}
	}
}
