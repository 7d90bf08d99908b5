/*
 * Renders a FHIR List resource's entries as an HTML fragment. Each non-null entry writes its flag,
 * deleted marker and date as labelled lines, then the referenced item through ResourceAsString,
 * then its extensions and a break. An Entry heading is prepended when anything was written, and
 * the builder is tidied and wrapped in an HtmlString. A null or empty list yields an empty
 * HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers;

public static class FhirListRenderingHelper
{
    public static HtmlString Entry(List<List.EntryComponent> entry)
    {
        var builder = new StringBuilder();

        if (entry != null && entry.Any())
        {
            foreach (var item in entry)
            {
                if (item != null)
                {
                    if (item.Flag != null)
                    {
                        builder.Append($"<span class='label'>Flag:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Flag)}").Append("<br/>");
                    }

                    // The test is for presence, not truth, so an entry whose deleted marker is set
                    // to false still gets a Deleted line.
                    if (item.Deleted != null)
                    {
                        builder.Append($"<span class='label'>Deleted:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Deleted)}").Append("<br/>");
                    }

                    if (item.Date != null)
                    {
                        builder.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Date)}").Append("<br/>");
                    }

                    // The referenced item is appended exactly as ResourceAsString returns it, with
                    // no label or break added here.
                    if (item.Item != null)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(item.Item));
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Entry</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }
}
