/*
 * Placeholder renderers that turn an object, or a list of objects, into an HtmlString section for
 * a Razor view. Each starts with an empty StringBuilder and adds an h3 heading only if something
 * has been written to it. The builder then goes to FhirRenderingHelper.TidyUpNewLines. A null
 * input, or a null or empty list in Second, skips all of that and returns an empty HtmlString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using Hl7.Fhir.Validation;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirTestScriptRenderingHelper
    {
        public static HtmlString First(Object xxx)
        {
            var htmlString = new StringBuilder();

            if(xxx != null)
            {
                if(htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>XXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }

        public static HtmlString Second(List<Object> xxx)
        {
            var htmlString = new StringBuilder();

            if(xxx != null && xxx.Any())
            {
                foreach (var item in xxx)
                {

                }

                if(htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>XXXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
    }
}
