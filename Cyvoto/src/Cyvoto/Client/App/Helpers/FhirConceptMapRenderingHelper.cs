/*
 * Renders the group list of a FHIR ConceptMap as one HTML fragment. For each non-null group it
 * writes the source and target lines. It then writes an "Elements" block in which each source
 * element is followed by its mapped targets and each target's depends-on entries. An "Unmapped"
 * block and the output of FhirRenderingHelper.AddAnyExtensions come last. The h3 Group heading is
 * inserted only when something was written, after which TidyUpNewLines runs on the builder; a null
 * or empty list returns an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.ConceptMap;

using HtmlString = Microsoft.AspNetCore.Html.HtmlString;
using StringBuilder = System.Text.StringBuilder;

namespace Cyvoto.Client.App.Helpers
{
	/// <summary>
	/// A simple helper class for Concept Map rendering with the FHIR ViewModel.
    /// It's not the prettiest and is prone to possible regressions between FHIR
    /// version upgrades. This isn't perfect but it works for now.
	/// </summary>
	public static class FhirConceptMapRenderingHelper
	{
		/// <summary>
		/// Group
		/// </summary>
		/// <param name="group">Group components</param>
		/// <returns>HTML string</returns>
		public static HtmlString Group(List<GroupComponent> group)
		{
			StringBuilder sb = new StringBuilder();

			if (group != null && group.Any())
			{
				foreach (GroupComponent gro in group)
				{
					// Null groups are skipped and produce no output at all.
					if (gro != null)
					{
						if (gro.Source != null)
						{
							sb.Append(string.Format("<span class='label'>Source:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Source))).Append("<br/>");
						}

						if (gro.SourceVersion != null)
						{
							sb.Append(string.Format("<span class='label'>Source Version:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.SourceVersion))).Append("<br/>");
						}

						if (gro.Target != null)
						{
							sb.Append(string.Format("<span class='label'>Target:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Target))).Append("<br/>");
						}

						if (gro.TargetVersion != null)
						{
							sb.Append(string.Format("<span class='label'>Target Version:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.TargetVersion))).Append("<br/>");
						}

						// A group's elements share one bold "Elements" label, however many
						// elements there are.
						if (gro.Element != null && gro.Element.Any())
						{
							// The spacer "<br/>" is added only when the builder already holds
							// text, including output from earlier groups. A first group with no
							// source or target lines therefore starts directly with the label.
							if (sb.Length > 0)
							{
								sb.Append("<br/>");
							}

							sb.Append("<b>Elements</b>").Append("<br/>");

							foreach (SourceElementComponent ele in gro.Element)
							{
								if (ele != null)
								{
									if (ele.Code != null)
									{
										sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(ele.Code))).Append("<br/>");
									}

									if (ele.Display != null)
									{
										sb.Append(string.Format("<span class='label'>Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(ele.Display))).Append("<br/>");
									}

									// Targets are listed inline under their source element, with a
									// "Target" prefix on each label rather than a heading. For
									// example, an element with two targets shows two runs of
									// Target Code, Target Display and the other Target lines.
									foreach (TargetElementComponent tar in ele.Target)
									{
										if (tar.Code != null)
										{
											sb.Append(string.Format("<span class='label'>Target Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(tar.Code))).Append("<br/>");
										}

										if (tar.Display != null)
										{
											sb.Append(string.Format("<span class='label'>Target Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(tar.Display))).Append("<br/>");
										}

										if (tar.Equivalence != null)
										{
											sb.Append(string.Format("<span class='label'>Target Equivalence:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(tar.Equivalence))).Append("<br/>");
										}

										if (tar.Comment != null)
										{
											sb.Append(string.Format("<span class='label'>Target Comment:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(tar.Comment))).Append("<br/>");
										}

										// Depends-on entries are flattened the same way into lines
										// prefixed "Target Depends On", one run per entry,
										// directly after the target they belong to.
										foreach (OtherElementComponent oth in tar.DependsOn)
										{
											if (oth.Property != null)
											{
												sb.Append(string.Format("<span class='label'>Target Depends On Property:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(oth.Property))).Append("<br/>");
											}

											if (oth.System != null)
											{
												sb.Append(string.Format("<span class='label'>Target Depends On System:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(oth.System))).Append("<br/>");
											}

											if (oth.Value != null)
											{
												sb.Append(string.Format("<span class='label'>Target Depends On Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(oth.Value))).Append("<br/>");
											}

											if (oth.Display != null)
											{
												sb.Append(string.Format("<span class='label'>Target Depends On Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(oth.Display))).Append("<br/>");
											}
										}
									}

									// Closes each element with a "<br/>" so consecutive source
									// elements are visually separated.
									sb.Append("<br/>");
								}
							}
						}

						// The Unmapped block is written only when EnumerateElements reports at
						// least one child element, so a non-null Unmapped component with none adds
						// no label.
						if (gro.Unmapped != null && gro.Unmapped.EnumerateElements().Any())
						{
							if (sb.Length > 0)
							{
								sb.Append("<br/>");
							}

							sb.Append("<b>Unmapped</b>").Append("<br/>");

							if (gro.Unmapped != null)
							{
								if (gro.Unmapped.Mode != null)
								{
									sb.Append(string.Format("<span class='label'>Mode:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Unmapped.Mode))).Append("<br/>");
								}

								if (gro.Unmapped.Code != null)
								{
									sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Unmapped.Code))).Append("<br/>");
								}

								if (gro.Unmapped.Display != null)
								{
									sb.Append(string.Format("<span class='label'>Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Unmapped.Display))).Append("<br/>");
								}

								if (gro.Unmapped.Url != null)
								{
									sb.Append(string.Format("<span class='label'>Url:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(gro.Unmapped.Url))).Append("<br/>");
								}
							}
						}

						// Extensions:
						sb.Append(FhirRenderingHelper.AddAnyExtensions(gro.Extension)).Append("<br/>");
					}
				}

				// Each non-null group adds at least the "<br/>" after its extensions, so any
				// non-null group in the list is enough for the Group heading to be inserted at
				// index 0.
				if (sb.Length > 0)
				{
					sb.Insert(0, "<h3>Group</h3>").Append("<br/>");
				}

				FhirRenderingHelper.TidyUpNewLines(sb);
			}

			return new HtmlString(sb.ToString());
		}
	}
}
