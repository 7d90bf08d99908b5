/*
 * Renders the related entries of a FHIR DocumentManifest as an HTML fragment headed "Related",
 * showing each entry's identifier and reference when present, followed by its extensions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.DocumentManifest;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDocumentManifestRenderingHelper
    {
        /// <summary>
        /// Returns empty text when the list is null, empty or holds only null entries.
        /// </summary>
        public static HtmlString Related(List<RelatedComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Identifier != null)
                        {
                            sb.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Identifier)}").Append("<br/>");
                        }

                        if (item.Ref != null)
                        {
                            // The reference is formatted by ResourceAsString and appended as
                            // returned; no label or break is added here, unlike the Identifier
                            // line above.
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Ref));
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Related</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
