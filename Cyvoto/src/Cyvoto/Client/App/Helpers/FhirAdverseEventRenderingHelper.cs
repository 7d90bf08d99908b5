/*
 * Renders AdverseEvent suspect entities as HTML. For each entity it writes the instance reference
 * first, then one block for each causality item, then the entity's extensions. The output is
 * headed "Suspect Entity" only when non-empty and is passed through TidyUpNewLines. Null or empty
 * input returns an empty HtmlString.
 */
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.AdverseEvent;

using Microsoft.AspNetCore.Html;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirAdverseEventRenderingHelper
  {
    #region Subject Suspect Entity

    public static HtmlString SuspectEntity(List<SuspectEntityComponent> entities)
    {
      var sb = new StringBuilder();

      if (entities != null && entities.Any())
      {
        foreach (var s in entities)
        {
          if (s.Instance != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(s.Instance));
          }

          if (s.Causality != null)
          {
            // Causality items sit inside their entity.
            foreach (var c in s.Causality)
            {
              // Each causality block starts with a break so it is separated from the instance
              // reference or from the previous causality block.
              sb.Append("<br/>");
              if (c.ProductRelatedness != null)
              {
                sb.Append($"<span class='label'>Product Relatedness:</span> {FhirRenderingHelper.DataTypeObjectToString(c.ProductRelatedness)}").Append("<br/>");
              }
              if (c.Assessment != null)
              {
                sb.Append($"<span class='label'>Assessment:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Assessment)}").Append("<br/>");
              }
              if (c.Method != null)
              {
                sb.Append($"<span class='label'>Method:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Method)}").Append("<br/>");
              }
              // Author
              if (c.Author != null)
              {
                // The author reference is appended bare through ResourceAsString, with no label or
                // trailing break added here.
                sb.Append($"{FhirRenderingHelper.ResourceAsString(c.Author)}");
              }
            }
          }

          sb.Append(FhirRenderingHelper.AddAnyExtensions(s.Extension)).Append("<br/>");
        }

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Suspect Entity</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Subject Suspect Entity
  }
}
