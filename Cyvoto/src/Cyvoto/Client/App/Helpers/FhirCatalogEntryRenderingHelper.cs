/*
 * Renders the related entries of a CatalogEntry as an HTML fragment. Each entry shows a labelled
 * relation type line and its referenced item, followed by its extensions, and a Related Entry
 * heading is added only when there is output.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirCatalogEntryRenderingHelper
    {
        public static HtmlString RelatedEntry(List<CatalogEntry.RelatedEntryComponent> entry)
        {
            StringBuilder sb = new StringBuilder();

            if (entry != null && entry.Any())
            {
                foreach (var related in entry)
                {
                    if (related != null)
                    {
                        // Relationtype is nullable, so when it is unset no label line is printed
                        // at all, rather than an empty one.
                        if (related.Relationtype.HasValue)
                        {
                            sb.Append(string.Format("<span class='label'>Relation Type:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(related.Relationtype))).Append("<br/>");
                        }

                        if (related.Item != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(related.Item));
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(related.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // Each non-null entry appends a trailing br, so the heading appears whenever
                    // at least one non-null entry exists.
                    sb.Insert(0, "<h3>Related Entry</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
