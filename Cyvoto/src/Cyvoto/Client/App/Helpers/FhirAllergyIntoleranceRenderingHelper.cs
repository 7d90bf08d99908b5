/*
 * Renders AllergyIntolerance categories as a single labelled, comma-separated line.
 */
using static Hl7.Fhir.Model.AllergyIntolerance;

using Microsoft.AspNetCore.Html;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirAllergyIntoleranceRenderingHelper
  {
    #region Categories

    public static HtmlString Categories(IEnumerable<AllergyIntoleranceCategory?> categories)
    {
      var sb = new StringBuilder();

      // categories is not null-checked, so callers must pass a sequence; Any() on null throws
      // ArgumentNullException.
      if (categories.Any())
      {
        // Each enum value is written by its name, so Food and Medication give "Food, Medication".
        // A null element becomes an empty string.
        var categoryText = string.Join(", ", categories);

        sb.Append($"<span class='label'>Categories:</span> {categoryText}").Append("<br/>");
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Categories
  }
}
