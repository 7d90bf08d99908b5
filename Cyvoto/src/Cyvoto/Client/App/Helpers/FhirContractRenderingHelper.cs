/*
 * Two HtmlString renderers, one taking an object and one taking a list, follow the same shape as
 * the other rendering helpers. Each checks its input for null (and the list also for emptiness),
 * applies the heading-if-content and TidyUpNewLines steps to its builder, and returns the
 * builder's text as an HtmlString.
 */
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// The heading text and the null-check pattern mirror the Consent and Coverage helpers, so the
    /// output of both methods composes the same way on a page.
    /// </summary>
    public static class FhirContractRenderingHelper
    {
        /// <summary>
        /// Return object as an HtmlString
        /// </summary>
        /// <param name="xxx"></param>
        /// <returns></returns>
        public static HtmlString First(object xxx)
        {
            var sb = new StringBuilder();

            if (xxx is not null)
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
        /// Return List of objects as an HtmlString
        /// </summary>
        /// <param name="xxx"></param>
        /// <returns></returns>
        public static HtmlString Second(List<object> xxx)
        {
            var sb = new StringBuilder();

            if (xxx is not null && xxx.Any())
            {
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
