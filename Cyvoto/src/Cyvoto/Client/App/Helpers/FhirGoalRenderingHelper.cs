/*
 * Renders the targets of a FHIR goal as an HTML fragment. Each non-null target gets labelled lines
 * for measure, detail and due, then its extensions. One "Target" heading is placed in front of
 * them all before FhirRenderingHelper.TidyUpNewLines runs on the result.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirGoalRenderingHelper
    {
        public static HtmlString Target(List<Goal.TargetComponent> items)
        {
            var builder = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Measure != null)
                        {
                            builder.Append(string.Format("<span class='label'>Measure:</span> {0}", item.Measure.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Detail != null)
                        {
                            builder.Append(string.Format("<span class='label'>Detail:</span> {0}", item.Detail.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Due != null)
                        {
                            builder.Append(string.Format("<span class='label'>Due:</span> {0}", item.Due.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Every non-null target ends here, so this trailing break separates
                        // targets. It also means the heading check below passes unless all entries
                        // were null.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Target</h3>").Append("<br/>");
                }

                // This runs only for non-empty input, after the heading and final break are in
                // place.
                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }

    }
}
