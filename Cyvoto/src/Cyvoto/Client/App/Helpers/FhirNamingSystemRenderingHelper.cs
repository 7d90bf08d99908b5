/*
 * Renders a NamingSystem's unique identifiers as one HTML fragment. Each non-null identifier
 * contributes labelled lines for whichever of Type, Value, Preferred, Comment and Period are set,
 * followed by its extensions and a break. The list gets a single 'Unique Ids' heading, goes
 * through FhirRenderingHelper.TidyUpNewLines and is returned as an HtmlString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Helper class for rendering Fhir NamingSystem
    /// </summary>
    public static class FhirNamingSystemRenderingHelper
    {
        /// <summary>
        /// Renders UniqueId
        /// </summary>
        public static HtmlString UniqueId(List<Hl7.Fhir.Model.NamingSystem.UniqueIdComponent> ids)
        {
            var sb = new StringBuilder();
            // A null or empty list returns an empty HtmlString. A list holding only null entries
            // also ends up empty, because nothing is appended and the heading is then skipped.
            if (ids != null && ids.Any())
            {
                foreach (var id in ids)
                {
                    if (id != null)
                    {
                        if (id.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(id.Type)}").Append("<br/>");
                        }
                        // Every field here, including Value and Comment, is tested only for null,
                        // so an empty but non-null value still produces its label line.
                        if (id.Value != null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(id.Value)}").Append("<br/>");
                        }
                        if (id.Preferred != null)
                        {
                            sb.Append($"<span class='label'>Preferred:</span> {FhirRenderingHelper.DataTypeObjectToString(id.Preferred)}").Append("<br/>");
                        }
                        if (id.Comment != null)
                        {
                            sb.Append($"<span class='label'>Comment:</span> {FhirRenderingHelper.DataTypeObjectToString(id.Comment)}").Append("<br/>");
                        }
                        if (id.Period != null)
                        {
                            sb.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(id.Period)}").Append("<br/>");
                        }
                        // The trailing break after the extensions is what separates one identifier
                        // from the next.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(id.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Unique Ids</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
    }
}
