/*
 * Formats the arm and objective components of a FHIR ResearchStudy as HTML sections for display.
 * Each method walks its list and writes labelled lines and a bold Type block for each non-null
 * entry, then each entry's extensions. It prepends a section heading and normalises line breaks
 * through FhirRenderingHelper.TidyUpNewLines.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirResearchStudyRenderingHelper
	{
		/// <summary>
		/// Every non-null arm ends with the extensions text plus a "&lt;br/&gt;", so one non-null
		/// arm is enough to make the builder non-empty and trigger the heading.
		/// </summary>
		public static HtmlString Arms(List<ResearchStudy.ArmComponent> arms)
		{
			var sb = new StringBuilder();
			if (arms != null && arms.Any())
			{
				foreach (var item in arms)
				{
					if (item != null)
					{
						if (item.Name != null) sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
						if (item.Description != null) sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
						if (item.Type != null)
						{
							// The extra break separates the Type block from earlier output; for
							// the very first arm with no name or description, no leading blank
							// line is added.
							if (sb.Length > 0) sb.Append("<br/>");
							sb.Append("<b>Type</b>").Append("<br/>");
							sb.Append(FhirRenderingHelper.CodingListToString(item.Type));
						}
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}
				// The heading is inserted at position 0 after the loop, so it appears once above
				// all arms rather than once per arm.
				if (sb.Length > 0) sb.Insert(0, "<h3>Arms</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}
		/// <summary>
		/// Follows the same layout as Arms, showing only the name, the Type block and the
		/// extensions for each non-null objective.
		/// </summary>
		public static HtmlString Objectives(List<ResearchStudy.ObjectiveComponent> objectives)
		{
			var sb = new StringBuilder();
			if (objectives != null && objectives.Any())
			{
				foreach (var item in objectives)
				{
					if (item != null)
					{
						if (item.Name != null) sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
						if (item.Type != null)
						{
							if (sb.Length > 0) sb.Append("<br/>");
							sb.Append("<b>Type</b>").Append("<br/>");
							sb.Append(FhirRenderingHelper.CodingListToString(item.Type));
						}
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}
				if (sb.Length > 0) sb.Insert(0, "<h3>Objectives</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}
	}
}
