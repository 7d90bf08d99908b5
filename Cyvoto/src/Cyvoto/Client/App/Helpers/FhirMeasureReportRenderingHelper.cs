/*
 * Produces MeasureReport sections as HTML fragments using the pattern shared with the other
 * rendering helpers. Output is built in a StringBuilder, an h3 heading is prefixed once the
 * builder holds text, and FhirRenderingHelper.TidyUpNewLines works on the builder before it is
 * wrapped in an HtmlString.
 */
using System;
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {

    public static class FhirMeasureReportRenderingHelper {

        public static HtmlString First(Object xxx) {
            StringBuilder strResults = new StringBuilder();
            if (xxx != null) {
                // The builder is still empty here, so no heading is inserted and First returns an
                // empty HtmlString whether or not its argument is null.
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>XXX</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString Second(List<Object> xxx) {
            StringBuilder strResults = new StringBuilder();
            if (xxx != null && xxx.Any()) {
                // The loop body writes nothing, so Second yields an empty HtmlString even for a
                // non-empty list.
                foreach (var item in xxx) {

                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>XXXX</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }
    }
}
