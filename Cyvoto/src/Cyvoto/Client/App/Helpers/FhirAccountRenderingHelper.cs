/*
 * Renders an Account's coverage and guarantor lists as HTML fragments. Each method walks its list
 * and writes one labelled line for each field that is present, using FhirRenderingHelper. It then
 * adds the entry's extensions and a break. A heading goes in front only when something was
 * written, and the builder passes through TidyUpNewLines before being wrapped. A null or empty
 * list gives an empty HtmlString.
 */
using static Hl7.Fhir.Model.Account;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirAccountRenderingHelper
  {
    /// <summary>
    /// The coverage reference is written by ResourceAsString with no label, while priority gets a
    /// "Priority:" label. Every entry still ends with its extensions and a break, even when both
    /// fields are null.
    /// </summary>
    public static HtmlString Coverage(List<CoverageComponent> coverages)
    {
      var sb = new StringBuilder();

      if (coverages != null && coverages.Any())
      {
        foreach (var c in coverages)
        {
          if (c.Coverage != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(c.Coverage));
          }
          if (c.Priority != null)
          {
            sb.Append($"<span class='label'>Priority:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Priority)}").Append("<br/>");
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(c.Extension)).Append("<br/>");
        }

        // Every entry appends at least a break, so any non-empty list reaches this insert.
        // Inserting at index 0 puts the heading before all entries.
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Coverage</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    /// <summary>
    /// Party, OnHold and Period are written in that order for each guarantor. An entry with none of
    /// them still contributes its extensions and a break.
    /// </summary>
    public static HtmlString Guarantor(List<GuarantorComponent> guarantors)
    {
      var sb = new StringBuilder();

      if (guarantors != null && guarantors.Any())
      {
        foreach (var g in guarantors)
        {
          if (g.Party != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(g.Party));
          }
          if (g.OnHold != null)
          {
            sb.Append($"<span class='label'>On Hold:</span> {FhirRenderingHelper.DataTypeObjectToString(g.OnHold)}").Append("<br/>");
          }
          if (g.Period != null)
          {
            sb.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(g.Period)}").Append("<br/>");
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(g.Extension)).Append("<br/>");
        }

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Guarantor</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }
  }
}
