/*
 * Renders the attester, relates-to, event and section lists of a FHIR Composition as HTML
 * fragments for a view. Each public method walks its list and writes a labelled line per non-null
 * field. Referenced resources are appended through FhirRenderingHelper.ResourceAsString and
 * extensions through AddAnyExtensions. An h3 heading is added only if anything was written, and
 * the builder is then passed to TidyUpNewLines. Sections are recursive: Section calls SubSection
 * for the top level, and SubSection calls itself for each nested list, so every level lands in one
 * string under a single Section heading.
 */
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.Composition;

using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using StringBuilder = System.Text.StringBuilder;

namespace Cyvoto.Client.App.Helpers
{
	/// <summary>
	/// A simple helper class for Composition rendering with the FHIR ViewModel.
    /// It's not the prettiest and is prone to possible regressions between FHIR
    /// version upgrades. This isn't perfect but it works for now.
	/// </summary>
	public static class FhirCompositionRenderingHelper
	{
		/// <summary>
		/// Attester
		/// </summary>
		/// <param name="attester">Attester component</param>
		/// <returns>HTML string</returns>
		public static HtmlString Attester(List<AttesterComponent> attester)
		{
			StringBuilder sb = new StringBuilder();

			// A null or empty list skips both the heading and TidyUpNewLines, returning an empty
			// HtmlString.
			if (attester != null && attester.Any())
			{
				foreach (AttesterComponent att in attester)
				{
					if (att != null)
					{
						if (att.Mode != null)
						{
							sb.Append(string.Format("<span class='label'>Mode:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(att.Mode))).Append("<br/>");
						}

						if (att.Time != null)
						{
							sb.Append(string.Format("<span class='label'>Time:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(att.Time))).Append("<br/>");
						}

						if (att.Party != null)
						{
							// The party reference is appended exactly as ResourceAsString returns
							// it, with no label or "<br/>" added here.
							sb.Append(FhirRenderingHelper.ResourceAsString(att.Party, null));
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(att.Extension)).Append("<br/>");
					}
				}

				// Each non-null attester adds at least the "<br/>" after its extensions, so a list
				// with one non-null entry always gets the Attester heading.
				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Attester</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// RelatesTo
		/// </summary>
		/// <param name="relatesTo">RelatesTo component</param>
		/// <returns>HTML string</returns>
		public static HtmlString RelatesTo(List<RelatesToComponent> relatesTo)
		{
			StringBuilder sb = new StringBuilder();

			if (relatesTo != null && relatesTo.Any())
			{
				foreach (RelatesToComponent rel in relatesTo)
				{
					if (rel != null)
					{
						if (rel.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(rel.Code))).Append("<br/>");
						}

						if (rel.Target != null)
						{
							sb.Append(string.Format("<span class='label'>Target:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(rel.Target))).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(rel.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Relates To</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Event
		/// </summary>
		/// <param name="ev">Event component</param>
		/// <returns>HTML string</returns>
		public static HtmlString Event(List<EventComponent> ev)
		{
			StringBuilder sb = new StringBuilder();

			if (ev != null && ev.Any())
			{
				foreach (EventComponent eve in ev)
				{
					if (eve != null)
					{
						if (eve.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(eve.Code))).Append("<br/>");
						}

						if (eve.Period != null)
						{
							sb.Append(string.Format("<span class='label'>Period:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(eve.Period))).Append("<br/>");
						}

						if (eve.Detail != null && eve.Detail.Any())
						{
							// Detail references are rendered in list order, each through
							// ResourceAsString, with nothing inserted between them here.
							foreach (ResourceReference det in eve.Detail)
							{
								sb.Append(FhirRenderingHelper.ResourceAsString(det, null));
							}
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(eve.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Event</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Sub Section
		/// </summary>
		/// <param name="section">Section components</param>
		/// <param name="isSubSection">Is the subsection or not</param>
		/// <returns>HTML string</returns>
		/// <remarks>This is a helper method for <see cref="FhirCompositionRenderingHelper.Section(List{SectionComponent})"/></remarks>
		public static string SubSection(List<SectionComponent> section, bool isSubSection)
		{
			StringBuilder sb = new StringBuilder();

			if (section != null && section.Any())
			{
				// isSubSection only controls the bold label. Section passes false for the top
				// level, and the recursive call below passes true, so each nested level starts
				// with "<br/><b>Sub Section</b><br/>".
				if (isSubSection)
				{
					sb.Append("<br/>").Append("<b>Sub Section</b>").Append("<br/>");
				}

				foreach (SectionComponent sec in section)
				{
					if (sec != null)
					{
						if (sec.Title != null)
						{
							sb.Append(string.Format("<span class='label'>Title:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.Title))).Append("<br/>");
						}

						if (sec.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.Code))).Append("<br/>");
						}

						if (sec.Text != null)
						{
							if (sec.Text.Status != null)
							{
								sb.Append(string.Format("<span class='label'>Text Status:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.Text.Status))).Append("<br/>");
							}

							if (sec.Text.Div != null)
							{
								// The div is HtmlEncoded first, so the value handed to
								// DataTypeObjectToString has its tags turned into entities; for
								// example "<p>" becomes "&lt;p&gt;".
								string safeDiv = System.Web.HttpUtility.HtmlEncode(sec.Text.Div);
								sb.Append(string.Format("<span class='label'>Text Div:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(safeDiv))).Append("<br/>");
							}
						}

						if (sec.Mode != null)
						{
							sb.Append(string.Format("<span class='label'>Mode:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.Mode))).Append("<br/>");
						}

						if (sec.OrderedBy != null)
						{
							sb.Append(string.Format("<span class='label'>Ordered By:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.OrderedBy))).Append("<br/>");
						}
						if (sec.EmptyReason != null)
						{
							sb.Append(string.Format("<span class='label'>Empty Reason:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(sec.EmptyReason))).Append("<br/>");
						}

						// Author, focus and entry references are rendered through ResourceAsString
						// in that order, with no labels of their own.
						if (sec.Author != null && sec.Author.Any())
						{
							foreach (ResourceReference author in sec.Author)
							{
								sb.Append(FhirRenderingHelper.ResourceAsString(author, null));
							}
						}

						if (sec.Focus != null)
						{
							sb.Append(FhirRenderingHelper.ResourceAsString(sec.Focus, null));
						}

						if (sec.Entry != null && sec.Entry.Any())
						{
							foreach (ResourceReference entry in sec.Entry)
							{
								sb.Append(FhirRenderingHelper.ResourceAsString(entry, null));
							}
						}

						if (sec.Section != null && sec.Section.Any())
						{
							// The recursive call nests each child list under a "Sub Section"
							// label, and an extra "<br/>" follows the nested block before this
							// section's extensions. Depth is limited only by the input.
							sb.Append(FhirCompositionRenderingHelper.SubSection(sec.Section, true)).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(sec.Extension)).Append("<br/>");
					}
				}
			}

			// Returns a plain string rather than an HtmlString so the recursive call can splice it
			// into the parent's builder; a null or empty list returns an empty string.
			return sb.ToString();
		}

		/// <summary>
		/// Section
		/// </summary>
		/// <param name="section">Section component</param>
		/// <returns>HTML string</returns>
		public static HtmlString Section(List<SectionComponent> section)
		{
			StringBuilder sb = new StringBuilder();

			// Section has no null check of its own: SubSection returns an empty string for a null
			// or empty list, which leaves the builder empty so no heading is added.
			sb.Append(FhirCompositionRenderingHelper.SubSection(section, false));

			if (sb.Length > 0)
			{
				sb.Insert(0, "<h3>Section</h3>").Append("<br/>");
			}

			// Unlike the other methods in this class, TidyUpNewLines is called here even when the
			// builder is empty.
			FhirRenderingHelper.TidyUpNewLines(sb);

			return new HtmlString(sb.ToString());
		}
	}
}
