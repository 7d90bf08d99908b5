/*
 * Renders Measure sections as HTML fragments in the same shape as the other rendering helpers.
 * Text is collected in a StringBuilder, an h3 heading is put in front only when something was
 * written, and the builder is passed to FhirRenderingHelper.TidyUpNewLines before it becomes an
 * HtmlString.
 */
using System;
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {

    public static class FhirMeasureRenderingHelper {

        public static HtmlString First(Object xxx) {
            StringBuilder strResults = new StringBuilder();
            if (xxx != null) {
                // Nothing has been appended yet, so this check fails and First returns an empty
                // HtmlString for null and non-null input alike.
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
                // The loop body appends nothing, so the builder stays empty and Second also
                // returns an empty HtmlString for any list.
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
