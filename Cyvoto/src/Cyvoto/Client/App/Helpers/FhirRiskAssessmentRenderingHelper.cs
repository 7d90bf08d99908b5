/*
 * Renders the prediction components of a FHIR RiskAssessment as an HTML section. For each non-null
 * prediction it writes one labelled line per populated field, then the entry's extensions. After
 * the loop it prefixes a "Prediction" heading and tidies the line breaks via FhirRenderingHelper.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirRiskAssessmentRenderingHelper
	{
		public static HtmlString Prediction(List<RiskAssessment.PredictionComponent> items)
		{
			var sb = new StringBuilder();
			if (items != null && items.Any())
			{
				foreach (var item in items)
				{
					if (item != null)
					{
						if (item.Outcome != null) sb.Append($"<span class='label'>Outcome:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Outcome)}").Append("<br/>");
						if (item.Probability != null) sb.Append($"<span class='label'>Probability:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Probability)}").Append("<br/>");
						if (item.QualitativeRisk != null) sb.Append($"<span class='label'>Qualitative Risk:</span> {FhirRenderingHelper.DataTypeObjectToString(item.QualitativeRisk)}").Append("<br/>");
						// RelativeRisk is a nullable value, so presence is tested with HasValue
						// rather than a null comparison.
						if (item.RelativeRisk.HasValue) sb.Append($"<span class='label'>Relative Risk:</span> {FhirRenderingHelper.DataTypeObjectToString(item.RelativeRisk)}").Append("<br/>");
						if (item.When != null) sb.Append($"<span class='label'>When:</span> {FhirRenderingHelper.DataTypeObjectToString(item.When)}").Append("<br/>");
						// Rationale is a plain string; IsNullOrEmpty drops both null and "" so no
						// empty "Rationale:" line is written.
						if (!string.IsNullOrEmpty(item.Rationale)) sb.Append($"<span class='label'>Rationale:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Rationale)}").Append("<br/>");
						// The unconditional trailing "<br/>" separates one prediction from the
						// next and keeps the builder non-empty for any non-null entry.
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}
				
				// With a list holding only nulls, the builder stays empty, so no heading is added
				// and the result is an empty string.
				if (sb.Length > 0) sb.Insert(0, "<h3>Prediction</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}


	}
}
