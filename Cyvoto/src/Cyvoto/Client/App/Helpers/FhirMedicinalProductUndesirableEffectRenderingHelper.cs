/*
 * Two static methods, First for a single object and Second for a list, assemble HTML in a
 * StringBuilder. An h3 heading and a break are put around the content only when the builder holds
 * text. FhirRenderingHelper.TidyUpNewLines then runs, and the text is returned as an HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirMedicinalProductUndesirableEffectRenderingHelper
    {
        public static HtmlString First(object xxx)
        {
            StringBuilder html = new StringBuilder();
            if (xxx != null)
            {
                // Because the check follows the body, the heading appears only above content that
                // was actually appended.
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>XXX</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }

        public static HtmlString Second(List<object> xxx)
        {
            StringBuilder html = new StringBuilder();
            // Any() makes an empty list return the same empty HtmlString as a null argument.
            if (xxx != null && xxx.Any())
            {
                foreach (var item in xxx)
                {
                }
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>XXXX</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }

    }
}
