/*
 * Renders the components of a FHIR SearchParameter as an HTML section. Each non-null component
 * contributes its definition and expression lines plus its extensions, under a single "Component"
 * heading.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirSearchParameterRenderingHelper
	{
		public static HtmlString Component(List<SearchParameter.ComponentComponent> components)
		{
			var sb = new StringBuilder();
			if (components != null && components.Any())
			{
				foreach (var item in components)
				{
					if (item != null)
					{
						if (item.Definition != null) sb.Append($"<span class='label'>Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Definition)}").Append("<br/>");
						if (item.Expression != null) sb.Append($"<span class='label'>Expression:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Expression)}").Append("<br/>");
						// Extensions are appended even when empty, and the trailing "<br/>" acts
						// as a blank separator between components.
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}

				// The heading is added only when something was written, so a list of nulls returns
				// an empty string.
				if (sb.Length > 0) sb.Insert(0, "<h3>Component</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

	
	}
}
