/*
 * Provides First, for a single object, and Second, for a list, built on the same skeleton as the
 * other rendering helpers: a null check, an h3 heading only when the builder holds text, a call to
 * FhirRenderingHelper.TidyUpNewLines, and an HtmlString result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirEffectEvidenceSynthesisRenderingHelper
    {
        /// <summary>
        /// A null argument goes straight to returning the builder's text wrapped in an HtmlString.
        /// </summary>
        public static HtmlString First(Object xxx)
        {
            var sb = new StringBuilder();

            if (xxx != null)
            {
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>XXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// A null or empty list skips the loop, the heading check and the tidy-up step.
        /// </summary>
        public static HtmlString Second(List<Object> xxx)
        {
            var sb = new StringBuilder();

            if (xxx != null && xxx.Any())
            {
                foreach (var item in xxx)
                {
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>XXXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
