/*
 * Renders parts of a FHIR StructureDefinition as HTML: snapshot and differential element lists,
 * the mapping list and the context list. Snapshot and Differential write a bold "Element" label
 * before each element and delegate its body to FhirRenderingHelper.ElementDefinition, then append
 * the component's own extensions once at the end. Mapping and Context write labelled field lines
 * per non-null entry. Each method prefixes its section heading and tidies line breaks through
 * TidyUpNewLines.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using Microsoft.Extensions.Primitives;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirStructureDefinitionRenderingHelper
	{
		/// <summary>
		/// Returns an empty HtmlString when the snapshot is null or has no elements; otherwise
		/// every non-null element gets its own labelled block.
		/// </summary>
		public static HtmlString Snapshot(StructureDefinition.SnapshotComponent snapshot)
		{
			var sb = new StringBuilder();
			if (snapshot != null && snapshot.Element.Any())
			{
				foreach (var item in snapshot.Element)
				{
					if (item != null)
					{
						sb.Append("<b>Element</b><br/>");
						sb.Append(FhirRenderingHelper.ElementDefinition(item));
					}
				}
				// These are the snapshot's own extensions, appended once after all elements, not
				// per element.
				sb.Append(FhirRenderingHelper.AddAnyExtensions(snapshot.Extension)).Append("<br/>");
				if (sb.Length > 0) sb.Insert(0, "<h3>Snapshot</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Lays out the differential the same way as Snapshot, but every element in the list is
		/// passed to ElementDefinition without a null check.
		/// </summary>
		public static HtmlString Differential(StructureDefinition.DifferentialComponent differential)
		{
			var sb = new StringBuilder();
			if (differential != null && differential.Element.Any())
			{
				foreach (var item in differential.Element)
				{
					sb.Append("<b>Element</b><br/>");
					sb.Append(FhirRenderingHelper.ElementDefinition(item));
				}
				// The trailing "<br/>" ensures a non-empty builder, so the "Differential" heading
				// is always added when there is at least one element.
				sb.Append(FhirRenderingHelper.AddAnyExtensions(differential.Extension)).Append("<br/>");


				if (sb.Length > 0) sb.Insert(0, "<h3>Differential</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// Each non-null mapping yields identity, uri, name and comment lines where set, followed
		/// by its extensions and a separating "&lt;br/&gt;".
		/// </summary>
		public static HtmlString Mapping(List<StructureDefinition.MappingComponent> mapping)
		{
			var sb = new StringBuilder();
			if (mapping != null && mapping.Any())
			{
				foreach (var item in mapping)
				{
					if (item != null)
					{
						if (item.Identity != null) sb.Append($"<span class='label'>Identity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Identity)}").Append("<br/>");
						if (item.Uri != null) sb.Append($"<span class='label'>Uri:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Uri)}").Append("<br/>");
						if (item.Name != null) sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
						if (item.Comment != null) sb.Append($"<span class='label'>Comment:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Comment)}").Append("<br/>");
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}
				// Inserting at index 0 after the loop gives a single "Mapping" heading above all
				// entries.
				if (sb.Length > 0) sb.Insert(0, "<h3>Mapping</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		/// <summary>
		/// For each non-null context entry, writes its type and expression lines and its
		/// extensions; a list of nulls returns an empty string without a heading.
		/// </summary>
		public static HtmlString Context(List<StructureDefinition.ContextComponent> context)
		{
			var sb = new StringBuilder();
			if (context != null && context.Any())
			{
				foreach (var item in context)
				{
					if (item != null)
					{
						if (item.Type != null) sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
						if (item.Expression != null) sb.Append($"<span class='label'>Expression:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Expression)}").Append("<br/>");
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}
				if (sb.Length > 0) sb.Insert(0, "<h3>Context</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		
	}
}
