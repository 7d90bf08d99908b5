/*
 * Renders the type-tested entries of a FHIR SpecimenDefinition as HTML. The list overload numbers
 * the entries and concatenates the output of the single-entry overload. Each single-entry call
 * builds a complete section on its own: heading, fields, a nested Container block, rejection
 * criteria, Handling blocks and extensions, followed by its own TidyUpNewLines pass. The list
 * overload adds no heading or tidying of its own.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
	public static class FhirSpecimenDefinitionRenderingHelper
	{
		/// <summary>
		/// Returns the sections one after another; a null or empty list gives an empty HtmlString.
		/// </summary>
		public static HtmlString TypeTested(List<SpecimenDefinition.TypeTestedComponent> items)
		{
			var sb = new StringBuilder();
			if (items != null && items.Any())
			{
				for (int i = 0; i < items.Count; i++)
				{
					var item = items[i];
					// Numbering is used only when there is more than one entry: with three entries
					// the indices are 1, 2 and 3, while a single entry gets 0, which suppresses
					// the number in its heading.
					var index = items.Count > 1 ? i + 1 : 0;
					sb.Append(TypeTested(item, index));
				}
			}
			return new HtmlString(sb.ToString());
		}
		/// <summary>
		/// The index controls only the heading text; passing 0 gives an unnumbered heading.
		/// </summary>
		public static HtmlString TypeTested(SpecimenDefinition.TypeTestedComponent item, int index)
		{
			var sb = new StringBuilder();
			if (item != null)
			{
				if (item.IsDerived.HasValue) sb.Append($"<span class='label'>Is Derived:</span> {FhirRenderingHelper.DataTypeObjectToString(item.IsDerived)}").Append("<br/>");
				if (item.Type != null) sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
				if (item.Preference.HasValue) sb.Append($"<span class='label'>Preference:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Preference)}").Append("<br/>");
				// Container fields are collected in a separate builder, so the bold "Container"
				// label appears only when at least one container field produced output.
				if (item.Container != null)
				{
					var csb = new StringBuilder();
					if (item.Container.Material != null) csb.Append($"<span class='label'>Material:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.Material)}").Append("<br/>");
					if (item.Container.Type != null) csb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.Type)}").Append("<br/>");
					if (item.Container.Cap != null) csb.Append($"<span class='label'>Cap:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.Cap)}").Append("<br/>");
					if (!string.IsNullOrEmpty(item.Container.Description)) csb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.Description)}").Append("<br/>");
					if (item.Container.MinimumVolume != null) csb.Append($"<span class='label'>Minimum Volume:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.MinimumVolume)}").Append("<br/>");
					foreach (var container in item.Container.Additive)
					{
						if (container != null)
						{
							// Each additive is a choice value, rendered through
							// ComplexDataTypeAsString rather than DataTypeObjectToString; null
							// additive entries are skipped.
							if (container.Additive != null) csb.Append($"<span class='label'>Additive:</span> {FhirRenderingHelper.ComplexDataTypeAsString(container.Additive)}").Append("<br/>");
						}
					}
					if (!string.IsNullOrEmpty(item.Container.Preparation)) csb.Append($"<span class='label'>Preparation:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Container.Preparation)}").Append("<br/>");
					if (csb.Length > 0)
					{
						// The leading "<br/>" puts a blank line between the preceding fields and
						// the Container label.
						csb.Insert(0, "<br/><b>Container</b><br/>");
						sb.Append(csb);
					}
				}
				if (!string.IsNullOrEmpty(item.Requirement)) sb.Append($"<span class='label'>Requirement:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Requirement)}").Append("<br/>");
				if (item.RetentionTime != null) sb.Append($"<span class='label'>Retention Time:</span> {FhirRenderingHelper.DataTypeObjectToString(item.RetentionTime)}").Append("<br/>");
				// Each rejection criterion gets its own labelled line, in list order.
				foreach (var criterion in item.RejectionCriterion)
				{
					sb.Append($"<span class='label'>Rejection Criterion:</span> {FhirRenderingHelper.DataTypeObjectToString(criterion)}").Append("<br/>");
				}
				if (item.Handling != null)
				{
					foreach (var handling in item.Handling)
					{
						// The "Handling" label is written once per handling entry, even when none
						// of that entry's fields is set.
						sb.Append("<br/><b>Handling</b><br/>");
						if (handling.TemperatureQualifier != null) sb.Append($"<span class='label'>Temperature Qualifier:</span> {FhirRenderingHelper.DataTypeObjectToString(handling.TemperatureQualifier)}").Append("<br/>");
						if (handling.TemperatureRange != null) sb.Append($"<span class='label'>Temperature Range:</span> {FhirRenderingHelper.DataTypeObjectToString(handling.TemperatureRange)}").Append("<br/>");
						if (handling.MaxDuration != null) sb.Append($"<span class='label'>Max Duration:</span> {FhirRenderingHelper.DataTypeObjectToString(handling.MaxDuration)}").Append("<br/>");
						if (!string.IsNullOrEmpty(handling.Instruction)) sb.Append($"<span class='label'>Instruction:</span> {FhirRenderingHelper.DataTypeObjectToString(handling.Instruction)}").Append("<br/>");
					}
				}
				// Because this always appends at least "<br/>", any non-null item produces a
				// non-empty section and therefore a heading.
				sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
			}
			// Only a null item leaves the builder empty, which yields an empty result with no
			// heading.
			if (sb.Length > 0)
			{
				// With index 2, the heading becomes "<h3>Type Tested 2</h3>"; with index 0 it is
				// "<h3>Type Tested </h3>".
				var aindex = index > 0 ? index.ToString() : "";
				sb.Insert(0, "<h3>Type Tested " + aindex + "</h3>").Append("<br/>");
			}
			// Unlike the list-based helpers, tidying runs here even for a null item, on an empty
			// builder.
			FhirRenderingHelper.TidyUpNewLines(sb);
			return new HtmlString(sb.ToString());
		}
	}
}
