/*
 * Renders three parts of a FHIR Specimen as HTML sections: the single collection component, the
 * processing list and the container list. Each method writes labelled lines, coded lists and
 * references for the populated fields, then the component's extensions. It then prepends its own
 * h3 heading and normalises line breaks with FhirRenderingHelper.TidyUpNewLines.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirSpecimenRenderingHelper
	{
		/// <summary>
		/// Takes a single component rather than a list, so there is no loop and no per-entry
		/// separator.
		/// </summary>
		public static HtmlString Collection(Specimen.CollectionComponent collection)
		{
			var sb = new StringBuilder();
			if (collection != null)
			{
				// The collector reference is written through ResourceAsString without a label line
				// of its own.
				if (collection.Collector != null) sb.Append(FhirRenderingHelper.ResourceAsString(collection.Collector));
				if (collection.Collected != null) sb.Append($"<span class='label'>Collected:</span> {FhirRenderingHelper.DataTypeObjectToString(collection.Collected)}").Append("<br/>");
				if (collection.Duration != null) sb.Append($"<span class='label'>Duration:</span> {FhirRenderingHelper.DataTypeObjectToString(collection.Duration)}").Append("<br/>");
				if (collection.Quantity != null) sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(collection.Quantity)}").Append("<br/>");
				if (collection.Method != null)
				{
					// The second argument is a label prefix passed to CodingListToString; its
					// trailing space matters for how it joins the rendered text.
					sb.Append(FhirRenderingHelper.CodingListToString(collection.Method, "Method "));
				}
				if (collection.BodySite != null)
				{
					sb.Append(FhirRenderingHelper.CodingListToString(collection.BodySite, "Body Site "));
				}
				if (collection.FastingStatus != null)
				{
					// FastingStatus is a choice value, so it goes through ComplexDataType with its
					// own label instead of a labelled span.
					sb.Append(FhirRenderingHelper.ComplexDataType(collection.FastingStatus, "Fasting Status "));
				}
				sb.Append(FhirRenderingHelper.AddAnyExtensions(collection.Extension)).Append("<br/>");
				// The extensions line above always leaves content, so a non-null collection always
				// receives the "Collection" heading.
				if (sb.Length > 0) sb.Insert(0, "<h3>Collection</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}

		public static HtmlString Processing(List<Specimen.ProcessingComponent> processing)
		{
			var sb = new StringBuilder();
			if (processing != null && processing.Any())
			{
				foreach (var item in processing)
				{
					if (item != null)
					{
						if (item.Description != null) sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
						// The procedure coding is appended without a label or separator, directly
						// after the description.
						if (item.Procedure != null)
						{
							sb.Append(FhirRenderingHelper.CodingListToString(item.Procedure));
						}
						if (item.Additive != null && item.Additive.Any())
						{
							// The blank line before "Additive" is skipped when it would be the
							// very first output.
							if (sb.Length > 0) sb.Append("<br/>");
							sb.Append("<b>Additive</b>").Append("<br/>");
							foreach (var add in item.Additive)
							{
								if (add != null)
								{
									// Each non-null additive reference is rendered in list order
									// via ResourceAsString.
									sb.Append(FhirRenderingHelper.ResourceAsString(add));
								}
							}
						}
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0) sb.Insert(0, "<h3>Processing</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}
		/// <summary>
		/// For each non-null container, renders identifiers, capacity, specimen quantity,
		/// description, type, additive and extensions in that order, all under one "Container"
		/// heading.
		/// </summary>
		public static HtmlString Container(List<Specimen.ContainerComponent> container)
		{
			var sb = new StringBuilder();
			if (container != null && container.Any())
			{
				foreach (var item in container)
				{
					if (item != null)
					{
						if (item.Identifier != null)
						{
							// Every identifier is rendered separately through IdentifierAsString.
							foreach (var dentifier in item.Identifier)
							{
								sb.Append(FhirRenderingHelper.IdentifierAsString(dentifier));
							}
						}
						if (item.Capacity != null) sb.Append($"<span class='label'>Capacity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Capacity)}").Append("<br/>");
						if (item.SpecimenQuantity != null) sb.Append($"<span class='label'>Specimen Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.SpecimenQuantity)}").Append("<br/>");
						if (item.Description != null) sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
						if (item.Type != null)
						{
							sb.Append(FhirRenderingHelper.CodingListToString(item.Type));
						}
						if (item.Additive != null)
						{
							// The additive is a choice value, so it is rendered through
							// ComplexDataType labelled "Additive".
							sb.Append(FhirRenderingHelper.ComplexDataType(item.Additive, "Additive"));
						}
						sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
					}
				}

				if (sb.Length > 0) sb.Insert(0, "<h3>Container</h3>").Append("<br/>");
				FhirRenderingHelper.TidyUpNewLines(sb);
			}
			return new HtmlString(sb.ToString());
		}


	}
}
