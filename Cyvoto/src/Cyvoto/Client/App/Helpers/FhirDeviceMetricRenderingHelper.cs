/*
 * Renders the calibration entries of a FHIR DeviceMetric as an HTML fragment, using the same
 * pattern as the other helpers here: skip nulls, write one label per field, and add a heading only
 * if something was written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.DeviceMetric;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDeviceMetricRenderingHelper
    {
        /// <summary>
        /// Returns an empty HtmlString for a list that is null, empty or all nulls. Any non-null
        /// entry, even one with Type, State and Time all null, adds a break, so the "Calibration"
        /// heading appears.
        /// </summary>
        public static HtmlString Calibration(List<CalibrationComponent> calibration)
        {
            var sb = new StringBuilder();

            if (calibration != null && calibration.Any())
            {
                foreach (var item in calibration)
                {
                    if (item != null)
                    {
                        if (item.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        if (item.State != null)
                        {
                            sb.Append($"<span class='label'>State:</span> {FhirRenderingHelper.DataTypeObjectToString(item.State)}").Append("<br/>");
                        }

                        // Time is passed to DataTypeObjectToString unchanged, so its display
                        // format depends entirely on that formatter.
                        if (item.Time != null)
                        {
                            sb.Append($"<span class='label'>Time:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Time)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Calibration</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
