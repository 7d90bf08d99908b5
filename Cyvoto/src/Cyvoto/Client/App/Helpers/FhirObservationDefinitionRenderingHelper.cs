/*
 * Two rendering methods that follow the shared helper shape: a null check, a heading insert,
 * TidyUpNewLines and an HtmlString result. Neither appends anything to the builder, so both return
 * an empty HtmlString for every argument.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Helper class for rendering Fhir ObservationDefinition
    /// </summary>
    public static class FhirObservationDefinitionRenderingHelper
    {
        public static HtmlString First(object xxx)
        {
            var sb = new StringBuilder();

            if (xxx != null)
            {
                // sb is still empty at this point, so this branch is not taken and the 'XXX'
                // heading is never inserted.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>XXX</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        public static HtmlString Second(List<object> xxx)
        {
            var sb = new StringBuilder();
            if (xxx != null && xxx.Any())
            {
                foreach (var i in xxx)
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
