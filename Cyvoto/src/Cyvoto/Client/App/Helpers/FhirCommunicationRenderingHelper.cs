using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.Communication;

using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using StringBuilder = System.Text.StringBuilder;

namespace Cyvoto.Client.App.Helpers
{
	/// <summary>
	/// A simple helper class for Communication rendering with the FHIR ViewModel.
    /// It's not the prettiest and is prone to possible regressions between FHIR
    /// version upgrades. This isn't perfect but it works for now.
	/// </summary>
	public static class FhirCommunicationRenderingHelper
	{
		/// <summary>
		/// Payload
		/// </summary>
		/// <param name="payload">Payload components</param>
		/// <returns>HTML string</returns>
		public static HtmlString Payload(List<PayloadComponent> payload)
		{
			StringBuilder sb = new StringBuilder();

			if (payload != null && payload.Any())
			{
				foreach (PayloadComponent pay in payload)
				{
					if (pay != null)
					{
						if (pay.Content != null)
						{
							// Content is shown through DataTypeObjectToString whatever its
							// concrete data type.
							sb.Append(string.Format("<span class='label'>Content:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(pay.Content))).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(pay.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Payload</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}
	}
}
