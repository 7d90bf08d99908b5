/*
 * Renders a FHIR Linkage's item list as an HTML fragment. Each non-null item contributes its type
 * as a labelled line, its resource through FhirRenderingHelper.ResourceAsString, then its
 * extensions and a break. An Item heading is prepended once anything was written, then the builder
 * is tidied and wrapped. A null or empty list yields an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers;

public static class FhirLinkageRenderingHelper
{
    public static HtmlString Item(List<Linkage.ItemComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    if (item.Type != null)
                    {
                        builder.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    if (item.Resource != null)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(item.Resource));
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Item</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }
}
