/*
 * Renders the performers of a ChargeItem as an HTML fragment. Each performer shows its function as
 * a label line, then its actor reference and its extensions, under a Performers heading that
 * appears only when something was written.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirChargeItemRenderingHelper
    {
        public static HtmlString Performers(List<ChargeItem.PerformerComponent> performers)
        {
            StringBuilder sb = new StringBuilder();

            if (performers != null && performers.Any())
            {
                foreach (var performer in performers)
                {
                    if (performer != null)
                    {
                        if (performer.Function != null)
                        {
                            sb.Append(string.Format("<span class='label'>Function:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(performer.Function))).Append("<br/>");
                        }

                        // The actor reference follows the function line directly, with no label of
                        // its own.
                        if (performer.Actor != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(performer.Actor));
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(performer.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // A null or empty list returns an empty HtmlString, and any non-null performer
                    // leaves at least a trailing br, which is enough for the heading to be added.
                    sb.Insert(0, "<h3>Performers</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
