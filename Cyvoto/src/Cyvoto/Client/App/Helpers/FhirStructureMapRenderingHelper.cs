/*
 * Renders the groups of a FHIR StructureMap as an HTML fragment for display. The public Group
 * method walks the list and hands each non-null group to the private SingleGroup. SingleGroup
 * writes labelled lines for the group's own fields, then for each input and each rule, and within
 * each rule for its sources, targets and dependents, and ends with any extensions and an h3
 * heading. Each value is turned into text by FhirRenderingHelper.DataTypeObjectToString. The
 * joined fragments are passed once to FhirRenderingHelper.TidyUpNewLines and then wrapped as an
 * HtmlString, so Razor writes them without encoding.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.StructureMap;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render StructureMap resources and types.
    /// </summary>
    public static class FhirStructureMapRenderingHelper
    {
        #region Private Methods.

        /// <summary>
        /// Given a FHIR GroupComponent type, it is rendered to HTML.
        /// </summary>
        /// <param name="item">The FHIR Group Component type.</param>
        /// <param name="number">The group number.</param>
        /// <returns>HTML rendered FHIR GroupComponent type.</returns>
        private static string SingleGroup(GroupComponent item, string number)
        {
            // Every field below is optional. A null property adds nothing, and each present one
            // adds a line of label, value and line break, so a group with only a name yields one
            // labelled line plus the extension output.
            StringBuilder htmlString = new StringBuilder();

            // Name
            if (item.Name != null)
            {
                htmlString.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
            }

            // Extends
            if (item.Extends != null)
            {
                htmlString.Append($"<span class='label'>Extends:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Extends)}").Append("<br/>");
            }

            // Type Mode
            if (item.TypeMode != null)
            {
                htmlString.Append($"<span class='label'>Type Mode:</span> {FhirRenderingHelper.DataTypeObjectToString(item.TypeMode)}").Append("<br/>");
            }

            // Documentation
            if (item.Documentation != null)
            {
                htmlString.Append($"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Documentation)}").Append("<br/>");
            }

            // Input
            if (item.Input != null)
            {
                // Each input starts with a blank line and a bold heading so that several inputs
                // stay apart. A null Input list skips the block, and an empty one adds nothing.
                foreach (InputComponent input in item.Input)
                {
                    htmlString.Append("<br/><b>Input</b><br/>");

                    // Name
                    if (input.Name != null)
                    {
                        htmlString.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(input.Name)}").Append("<br/>");
                    }

                    // Type
                    if (input.Type != null)
                    {
                        htmlString.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(input.Type)}").Append("<br/>");
                    }

                    // Mode.
                    if (input.Mode != null)
                    {
                        htmlString.Append($"<span class='label'>Mode:</span> {FhirRenderingHelper.DataTypeObjectToString(input.Mode)}").Append("<br/>");
                    }

                    // Documentation
                    if (input.Documentation != null)
                    {
                        htmlString.Append($"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(input.Documentation)}").Append("<br/>");
                    }
                }
            }

            // Rule.
            if (item.Rule != null)
            {
                // Rules are set off the same way as inputs, but their sources, targets and
                // dependents get no heading of their own. Instead their labels carry a Source,
                // Target or Dependent prefix, so they can be told apart in the flat list.
                foreach (RuleComponent rule in item.Rule)
                {
                    htmlString.Append("<br/><b>Rule</b><br/>");

                    // Name
                    if (rule.Name != null)
                    {
                        htmlString.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(rule.Name)}").Append("<br/>");
                    }

                    // Documentation
                    if (rule.Documentation != null)
                    {
                        htmlString.Append($"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(rule.Documentation)}").Append("<br/>");
                    }

                    // Rule Source
                    foreach (SourceComponent source in rule.Source)
                    {
                        // Context
                        if (source.Context != null)
                        {
                            htmlString.Append($"<span class='label'>Source Context:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Context)}").Append("<br/>");
                        }

                        // Min
                        if (source.Min != null)
                        {
                            htmlString.Append($"<span class='label'>Source Min:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Min)}").Append("<br/>");
                        }

                        // Max
                        if (source.Max != null)
                        {
                            htmlString.Append($"<span class='label'>Source Max:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Max)}").Append("<br/>");
                        }

                        // Type
                        if (source.Type != null)
                        {
                            htmlString.Append($"<span class='label'>Source Type:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Type)}").Append("<br/>");
                        }

                        // Default Value
                        if (source.DefaultValue != null)
                        {
                            htmlString.Append($"<span class='label'>Source Default Value:</span> {FhirRenderingHelper.DataTypeObjectToString(source.DefaultValue)}").Append("<br/>");
                        }

                        // Element
                        if (source.Element != null)
                        {
                            htmlString.Append($"<span class='label'>Source Element:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Element)}").Append("<br/>");
                        }

                        // List Mode
                        if (source.ListMode != null)
                        {
                            htmlString.Append($"<span class='label'>Source ListMode:</span> {FhirRenderingHelper.DataTypeObjectToString(source.ListMode)}").Append("<br/>");
                        }

                        // Variable
                        if (source.Variable != null)
                        {
                            htmlString.Append($"<span class='label'>Source Variable:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Variable)}").Append("<br/>");
                        }

                        // Condition
                        if (source.Condition != null)
                        {
                            htmlString.Append($"<span class='label'>Source Condition:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Condition)}").Append("<br/>");
                        }

                        // Check
                        if (source.Check != null)
                        {
                            htmlString.Append($"<span class='label'>Source Check:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Check)}").Append("<br/>");
                        }

                        // Log Message
                        if (source.LogMessage != null)
                        {
                            htmlString.Append($"<span class='label'>Source Log Message:</span> {FhirRenderingHelper.DataTypeObjectToString(source.LogMessage)}").Append("<br/>");
                        }
                    }

                    // Rule Target
                    foreach (TargetComponent target in rule.Target)
                    {
                        // Context
                        if (target.Context != null)
                        {
                            htmlString.Append($"<span class='label'>Target Context:</span> {FhirRenderingHelper.DataTypeObjectToString(target.Context)}").Append("<br/>");
                        }

                        // Context Type
                        if (target.ContextType != null)
                        {
                            htmlString.Append($"<span class='label'>Target Context Type:</span> {FhirRenderingHelper.DataTypeObjectToString(target.ContextType)}").Append("<br/>");
                        }

                        // Element
                        if (target.Element != null)
                        {
                            htmlString.Append($"<span class='label'>Target Element:</span> {FhirRenderingHelper.DataTypeObjectToString(target.Element)}").Append("<br/>");
                        }

                        // Variable
                        if (target.Variable != null)
                        {
                            htmlString.Append($"<span class='label'>Target Variable:</span> {FhirRenderingHelper.DataTypeObjectToString(target.Variable)}").Append("<br/>");
                        }

                        // ListMode
                        if (target.ListMode != null)
                        {
                            // ListMode can hold several modes, so they are joined with a comma and
                            // a space into one string first. Two modes appear on a single line
                            // such as "Target List Mode: A, B" rather than on two lines.
                            htmlString.Append($"<span class='label'>Target List Mode:</span> {FhirRenderingHelper.DataTypeObjectToString(string.Join(", ", target.ListMode))}").Append("<br/>");
                        }

                        // ListRuleId
                        if (target.ListRuleId != null)
                        {
                            htmlString.Append($"<span class='label'>Target List Rule Id:</span> {FhirRenderingHelper.DataTypeObjectToString(target.ListRuleId)}").Append("<br/>");
                        }

                        // Transform
                        if (target.Transform != null)
                        {
                            htmlString.Append($"<span class='label'>Target Transform:</span> {FhirRenderingHelper.DataTypeObjectToString(target.Transform)}").Append("<br/>");
                        }

                        // Parameter
                        if (target.Parameter != null && target.Parameter.Any())
                        {
                            // Each parameter gets its own Target Parameter line showing only its
                            // Value. The Any check skips the loop for an empty list, and a
                            // parameter whose Value is null is still passed to
                            // DataTypeObjectToString.
                            foreach (ParameterComponent parameter in target.Parameter)
                            {
                                htmlString.Append($"<span class='label'>Target Parameter:</span> {FhirRenderingHelper.DataTypeObjectToString(parameter.Value)}").Append("<br/>");
                            }
                        }
                    }

                    // Rule Dependent
                    foreach (DependentComponent dependent in rule.Dependent)
                    {
                        // Name
                        if (dependent.Name != null)
                        {
                            // Each dependent contributes its name and its variable on separate
                            // lines, and there is no divider between one dependent and the next.
                            htmlString.Append($"<span class='label'>Dependent Name:</span> {FhirRenderingHelper.DataTypeObjectToString(dependent.Name)}").Append("<br/>");
                        }

                        // Variable
                        if (dependent.Variable != null)
                        {
                            htmlString.Append($"<span class='label'>Dependent Variable:</span> {FhirRenderingHelper.DataTypeObjectToString(dependent.Variable)}").Append("<br/>");
                        }
                    }
                }
            }

            // The group's own extensions are appended after all rules, and the trailing line break
            // is added whether or not AddAnyExtensions returns anything.
            htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");

            // Because the previous step always appends a line break, the builder is never empty
            // here, so every rendered group gets a heading.
            if (htmlString.Length > 0)
            {
                // The heading goes in front of everything built so far. When the list holds a
                // single group, number is empty and the heading reads just "Group ".
                htmlString.Insert(0, $"<h3>Group {number}</h3>").Append("<br/>");
            }

            // The raw string is returned so that Group can join several groups before wrapping
            // them once.
            return htmlString.ToString();
        }
        #endregion

        #region Public Methods.

        /// <summary>
        /// Given a list of FHIR GroupComponent types, this is rendered to HTML.
        /// </summary>
        /// <param name="group">The list of FHIR Group Component types.</param>
        /// <returns>HTML rendered list of FHIR GroupComponent types.</returns>
        public static HtmlString Group(List<GroupComponent> group)
        {
            // When the list is null or has no elements, the builder stays empty and an empty
            // HtmlString is returned.
            StringBuilder htmlString = new StringBuilder();

            if (group != null && group.Any())
            {
                for (int i = 0; i < group.Count; i++)
                {
                    GroupComponent groupComponent = group[i];
                    // Null entries are skipped but still use up an index, so a list of three whose
                    // second entry is null renders Group 1 and Group 3.
                    if (groupComponent != null)
                    {
                       // Numbers are one-based and are shown only when the list has more than one
                       // element, nulls included in the count. With one group the number is empty.
                       htmlString.Append(FhirStructureMapRenderingHelper.SingleGroup(groupComponent, group.Count > 1 ? (i + 1).ToString() : string.Empty));
                    }
                }

                // Tidying runs once over the combined text of all groups, not once per group.
                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
