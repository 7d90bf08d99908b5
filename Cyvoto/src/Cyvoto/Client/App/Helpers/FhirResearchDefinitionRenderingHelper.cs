/*
 * Turns a dynamic value, or a list of dynamic values, into HTML strings. Each is built in a
 * StringBuilder, gets a heading only if its builder is non-empty, and is passed to
 * FhirRenderingHelper.TidyUpNewLines before being returned as HtmlString.
 */
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirResearchDefinitionRenderingHelper
	{
		public static HtmlString First(dynamic xxx)
		{
			var sb = new StringBuilder();
			// On null input the method returns an empty HtmlString without touching
			// TidyUpNewLines.
			if (xxx != null)
			{

				if (sb.Length > 0) sb.Insert(0, "<h3>XXX</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		public static HtmlString Second(List<dynamic> xxx)
		{
			var sb = new StringBuilder();
			if (xxx != null && xxx.Any())
			{
				foreach (var item in xxx)
				{

				}
				if (sb.Length > 0) sb.Insert(0, "<h3>XXXX</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}
	}
}
