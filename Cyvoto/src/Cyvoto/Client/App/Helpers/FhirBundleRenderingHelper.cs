/*
 * Both methods return an empty HtmlString for every input. Nothing is ever appended to their
 * builders, so the length checks add no heading and TidyUpNewLines always receives an empty
 * builder.
 */
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirBundleRenderingHelper
  {
    #region First

    public static HtmlString First(object xxx)
    {
      var sb = new StringBuilder();

      if (xxx != null)
      {
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>XXX</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion First

    #region Second

    public static HtmlString Second(List<object> xxx)
    {
      var sb = new StringBuilder();

      if (xxx != null && xxx.Any())
      {
        // The loop body appends nothing, so sb is still empty afterwards.
        foreach (var x in xxx)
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
    #endregion Second
  }
}
