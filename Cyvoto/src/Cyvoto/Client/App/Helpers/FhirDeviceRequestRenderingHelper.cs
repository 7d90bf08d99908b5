/*
 * Renders the parameter list of a FHIR DeviceRequest as an HTML fragment headed "Parameter", with
 * a Code line and a Value line per entry when set, followed by that entry's extensions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.DeviceRequest;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDeviceRequestRenderingHelper
    {
        /// <summary>
        /// Returns empty text for a list that is null, empty or all nulls. Code and Value both go
        /// through DataTypeObjectToString, so how Value is shown is left to that formatter for
        /// whatever type it holds.
        /// </summary>
        public static HtmlString Parameter(List<ParameterComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Code != null)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                        }

                        if (item.Value != null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Parameter</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
