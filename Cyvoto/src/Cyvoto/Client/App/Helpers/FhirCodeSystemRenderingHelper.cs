/*
 * Turns the concept, property and filter lists of a FHIR CodeSystem into HTML fragments for a
 * view, with one public method per list. Each method walks its list and writes a labelled line for
 * every non-null field. It then appends whatever FhirRenderingHelper.AddAnyExtensions returns.
 * Only when something was written does it prepend an h3 heading and pass the builder to
 * FhirRenderingHelper.TidyUpNewLines. Concepts delegates to the private ConceptsAsString, which
 * calls itself for nested concepts, so a hierarchy of any depth ends up in one string; a null or
 * empty input list gives an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.CodeSystem;

using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using StringBuilder = System.Text.StringBuilder;

namespace Cyvoto.Client.App.Helpers
{
	/// <summary>
	/// A simple helper class for Code System rendering with the FHIR ViewModel.
    /// It's not the prettiest and is prone to possible regressions between FHIR
    /// version upgrades. This isn't perfect but it works for now.
	/// </summary>
	public static class FhirCodeSystemRenderingHelper
	{
		/// <summary>
		/// Requires a non-null list, because the foreach would throw on null; both callers check
		/// for null and empty first. Returns the markup without any h3 heading, so the recursive
		/// call for child concepts can embed it under a bold label instead.
		/// </summary>
		private static string ConceptsAsString(List<ConceptDefinitionComponent> concepts)
		{
			StringBuilder sb = new StringBuilder();

			foreach (ConceptDefinitionComponent con in concepts)
			{
				// A "<br/>" goes between concept blocks but not before the first: for two concepts
				// the output is block one, then "<br/>", then block two.
				if (sb.Length > 0)
				{
					sb.Append("<br/>");
				}

				sb.Append("<b>Concept</b>").Append("<br/>");

				if (con.Code != null)
				{
					sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(con.Code))).Append("<br/>");
				}

				if (con.Definition != null)
				{
					sb.Append(string.Format("<span class='label'>Definition:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(con.Definition))).Append("<br/>");
				}

				if (con.Display != null)
				{
					sb.Append(string.Format("<span class='label'>Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(con.Display))).Append("<br/>");
				}

				// Child concepts are rendered by this same method, so a grandchild appears under a
				// "Sub Concepts" label nested inside its parent's "Sub Concepts" section.
				if (con.Concept != null && con.Concept.Any())
				{
					string subConcepts = ConceptsAsString(con.Concept);

					// A non-empty child list always yields at least "<b>Concept</b><br/>", so this
					// check only keeps the label from appearing over nothing.
					if (!string.IsNullOrEmpty(subConcepts))
					{
						sb.Append("<br/>").Append("<b>Sub Concepts</b>").Append("<br/>");
						sb.Append(subConcepts);
					}
				}

				if (con.Property != null && con.Property.Any())
				{
					sb.Append("<br/>").Append("<b>Property</b>").Append("<br/>");

					foreach(ConceptPropertyComponent prop in con.Property)
					{
						if (prop != null)
						{
							if (prop.Code != null)
							{
								// The property code goes through HttpUtility.HtmlEncode directly,
								// while the property value goes through DataTypeObjectToString
								// like the other fields.
								sb.Append(string.Format("<span class='label'>Code:</span> {0}", System.Web.HttpUtility.HtmlEncode(prop.Code))).Append("<br/>");
							}

							if (prop.Value != null)
							{
								sb.Append(string.Format("<span class='label'>Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(prop.Value))).Append("<br/>");
							}
						}
					}
				}

				if (con.Designation != null && con.Designation.Any())
				{
					sb.Append("<br/>").Append("<b>Designation</b>").Append("<br/>");

					foreach (var des in con.Designation)
					{
						if (des != null)
						{
							if (des.Language != null)
							{
								sb.Append(string.Format("<span class='label'>Language:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(des.Language))).Append("<br/>");
							}

							if (des.Use != null)
							{
								sb.Append(string.Format("<span class='label'>Use:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(des.Use))).Append("<br/>");
							}

							if (des.Value != null)
							{
								sb.Append(string.Format("<span class='label'>Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(des.Value))).Append("<br/>");
							}
						}
					}
				}

				// Extensions:
				sb.Append(FhirRenderingHelper.AddAnyExtensions(con.Extension)).Append("<br/>");
			}

			// Every concept block ends with the AddAnyExtensions result and a "<br/>", so a
			// concept whose fields are all null still yields "<b>Concept</b><br/>" plus that
			// call's output and "<br/><br/>".
			return sb.ToString();
		}

		/// <summary>
		/// Concepts
		/// </summary>
		/// <param name="concepts">Concept code</param>
		/// <returns>HTML string</returns>
		public static HtmlString Concepts(List<ConceptDefinitionComponent> concepts)
		{
			StringBuilder sb = new StringBuilder();

			if (concepts != null && concepts.Any())
			{
				sb.Append(ConceptsAsString(concepts));

				// Every entry ConceptsAsString processes adds a "<b>Concept</b>" line, so a
				// non-empty list always gets the heading here.
				if (sb.Length > 0)
				{
					// Inserting at index 0 places the heading before the content already built,
					// and the trailing "<br/>" closes the section.
					sb.Insert(0, "<h3>Concepts</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Properties
		/// </summary>
		/// <param name="properties">Property components</param>
		/// <returns>HTML string</returns>
		public static HtmlString Properties(List<PropertyComponent> properties)
		{
			StringBuilder sb = new StringBuilder();

			if (properties != null && properties.Any())
			{
				foreach (PropertyComponent prop in properties)
				{
					// Null entries produce no output. Each non-null property still contributes the
					// "<br/>" after its extensions, so one non-null entry with every field null is
					// enough to trigger the Properties heading.
					if (prop != null)
					{
						if (prop.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(prop.Code))).Append("<br/>");
						}

						if (prop.Type != null)
						{
							sb.Append(string.Format("<span class='label'>Type:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(prop.Type))).Append("<br/>");
						}

						if (prop.Uri != null)
						{
							sb.Append(string.Format("<span class='label'>Uri:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(prop.Uri))).Append("<br/>");
						}

						if (prop.Description != null)
						{
							sb.Append(string.Format("<span class='label'>Description:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(prop.Description))).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(prop.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Properties</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Filters
		/// </summary>
		/// <param name="filters">Filter components</param>
		/// <returns>HTML string</returns>
		public static HtmlString Filters(List<FilterComponent> filters)
		{
			StringBuilder sb = new StringBuilder();

			if (filters != null && filters.Any())
			{
				foreach (FilterComponent fil in filters)
				{
					if (fil != null)
					{
						if (fil.Code != null)
						{
							sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(fil.Code))).Append("<br/>");
						}

						if (fil.Value != null)
						{
							sb.Append(string.Format("<span class='label'>Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(fil.Value))).Append("<br/>");
						}

						if (fil.Description != null)
						{
							sb.Append(string.Format("<span class='label'>Description:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(fil.Description))).Append("<br/>");
						}

						if (fil.Operator != null && fil.Operator.Any())
						{
							// Operators are joined by their ToString text with ", ": a filter with
							// two operators renders one "Operators:" line listing both, and an
							// empty list writes no line.
							string operators = string.Join(", ", fil.Operator.Select(oper => oper.ToString()));

							sb.Append(string.Format("<span class='label'>Operators:</span> {0}", operators)).Append("<br/>");
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(fil.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Filters</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}
	}
}
