/*
 * Renders the storage, processing, manipulation and collection parts of a
 * BiologicallyDerivedProduct as HTML. The list methods write labelled lines for each entry and
 * separate entries with an extra break. The single-component methods write their fields straight
 * out. Every method prepends a heading when output exists and runs TidyUpNewLines. Null or empty
 * input returns an empty HtmlString.
 */
using static Hl7.Fhir.Model.BiologicallyDerivedProduct;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirBiologicallyDerivedProductRenderingHelper
  {
    #region Storage

    public static HtmlString Storage(List<StorageComponent> storage)
    {
      var sb = new StringBuilder();

      if (storage != null && storage.Any())
      {
        foreach (var s in storage)
        {
          // From the second entry on, sb already holds at least the previous entry's break, so an
          // extra break separates entries. The first entry gets no leading break.
          if (sb.Length > 0)
          {
            sb.Append("<br/>");
          }
          if (s.Description != null)
          {
            sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Description)}").Append("<br/>");
          }
          if (s.Temperature != null)
          {
            sb.Append($"<span class='label'>Temperature:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Temperature)}").Append("<br/>");
          }
          if (s.Duration != null)
          {
            sb.Append($"<span class='label'>Duration:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Duration)}").Append("<br/>");
          }
          if (s.Scale != null)
          {
            sb.Append($"<span class='label'>Scale:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Scale)}").Append("<br/>");
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(s.Extension)).Append("<br/>");
        }

        // Since every entry appends a break, a non-empty list always reaches this point with
        // output and gets the "Storage" heading.
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Storage</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Storage

    #region Processing

    public static HtmlString Processing(List<ProcessingComponent> processing)
    {
      var sb = new StringBuilder();

      if (processing != null && processing.Any())
      {
        foreach (var p in processing)
        {
          // This uses the same entry separator as Storage: the first entry has no leading break,
          // and each later one gets an extra break.
          if (sb.Length > 0)
          {
            sb.Append("<br/>");
          }
          if (p.Description != null)
          {
            sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Description)}").Append("<br/>");
          }
          if (p.Procedure != null)
          {
            sb.Append($"<span class='label'>Procedure:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Procedure)}").Append("<br/>");
          }
          if (p.Time != null)
          {
            sb.Append($"<span class='label'>Time:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Time)}").Append("<br/>");
          }
          if (p.Additive != null)
          {
            // The additive reference is written through ResourceAsString without a label.
            sb.Append(FhirRenderingHelper.ResourceAsString(p.Additive));
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(p.Extension)).Append("<br/>");
        }

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Processing</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Processing

    #region Manipulation

    public static HtmlString Manipulation(ManipulationComponent manipulation)
    {
      var sb = new StringBuilder();

      if (manipulation != null)
      {
        if (manipulation.Description != null)
        {
          sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(manipulation.Description)}").Append("<br/>");
        }

        if (manipulation.Time != null)
        {
          sb.Append($"<span class='label'>Time:</span> {FhirRenderingHelper.DataTypeObjectToString(manipulation.Time)}").Append("<br/>");
        }

        // The extensions and their break are appended before the length check. So any non-null
        // manipulation gets the "Manipulation" heading, even when Description and Time are both
        // null.
        sb.Append(FhirRenderingHelper.AddAnyExtensions(manipulation.Extension)).Append("<br/>");

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Manipulation</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Manipulation

    #region Collection

    public static HtmlString Collection(CollectionComponent collection)
    {
      var sb = new StringBuilder();

      if (collection != null)
      {
        if (collection.Collected != null)
        {
          sb.Append($"<span class='label'>Collected:</span> {FhirRenderingHelper.DataTypeObjectToString(collection.Collected)}").Append("<br/>");
        }
        if (collection.Collector != null)
        {
          // The collector and source references are appended bare, with no label or break added
          // here.
          sb.Append($"{FhirRenderingHelper.ResourceAsString(collection.Collector)}");
        }
        if (collection.Source != null)
        {
          sb.Append($"{FhirRenderingHelper.ResourceAsString(collection.Source)}");
        }
        // As in Manipulation, the unconditional break makes sb non-empty, so every non-null
        // collection gets a heading.
        sb.Append(FhirRenderingHelper.AddAnyExtensions(collection.Extension)).Append("<br/>");

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Collection</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Collection
  }
}
