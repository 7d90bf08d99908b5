/*
 * Builds HTML fragments for the goal and action lists of a FHIR PlanDefinition. Goal and Action
 * each walk their list, skip null entries, and write a numbered heading per entry. Each heading is
 * followed by one labelled line per populated field, with value formatting handed to
 * FhirRenderingHelper. Action passes nested data requirements to Requirement, and condition and
 * dynamic-value expressions to Expression; both return plain strings that are appended in place.
 * The public methods return HtmlString, so Razor writes the markup without re-encoding it, and a
 * null or empty list yields an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.PlanDefinition;
using Microsoft.AspNetCore.Html;
using Task = Hl7.Fhir.Model.Task;

namespace Cyvoto.Client.App.Helpers;

/// <summary>
/// Stateless: each method builds its own StringBuilder, so calls never share or interleave output.
/// </summary>
public static class FhirPlanDefinitionRenderingHelper
{
    /// <summary>
    /// Renders each goal as an h3 heading followed by its fields, targets and extensions. parentId
    /// is used only when formatting documentation entries through RelatedArtifactAsString.
    /// </summary>
    public static HtmlString Goal(List<GoalComponent> items, string parentId)
    {
        var returnVal = new StringBuilder();

        // A null or empty list skips all rendering, including the TidyUpNewLines pass, and returns
        // an empty HtmlString.
        if (items != null && items.Any())
        {
            // Heading number: it stays 0 for a one-entry list, so the heading carries no number;
            // otherwise it counts from 1. Nulls are skipped before the increment, so [null, a, b]
            // labels a as Goal 1 and b as Goal 2. [null, a] still numbers a as Goal 1, because
            // Count is 2.
            int idx = 0;

            foreach (var data in items)
            {
                if (data == null) continue;

                if (items.Count > 1)
                    idx++;

                // With idx at 0 the interpolation inserts an empty string, so the heading text
                // ends with a trailing space.
                returnVal.Append($"<h3>Goal {(idx == 0 ? "" : idx)}</h3>");

                if (data.Category != null)
                    returnVal.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Category)}").Append("<br/>");

                if (data.Description != null)
                    returnVal.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Description)}").Append("<br/>");

                if (data.Priority != null)
                    returnVal.Append($"<span class='label'>Priority:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Priority)}").Append("<br/>");

                if (data.Start != null)
                    returnVal.Append($"<span class='label'>Start:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Start)}").Append("<br/>");

                // Each address gets its own labelled line, so a goal with three addresses produces
                // three Address lines.
                foreach (var item in data.Addresses)
                    returnVal.Append($"<span class='label'>Address:</span> {FhirRenderingHelper.DataTypeObjectToString(item)}").Append("<br/>");

                // The prefix argument "Documentation " includes its trailing space and is passed
                // as is to RelatedArtifactAsString along with parentId.
                foreach (var item in data.Documentation)
                    returnVal.Append(FhirRenderingHelper.RelatedArtifactAsString(item, parentId, "Documentation ")).Append("<br/>");

                // Each target contributes up to three lines, one for each of measure, detail and
                // due that is set.
                foreach (var item in data.Target)
                {
                    if (item.Measure != null)
                        returnVal.Append($"<span class='label'>Target Start:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Measure)}").Append("<br/>");

                    if (item.Detail != null)
                        returnVal.Append($"<span class='label'>Target Start:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Detail)}").Append("<br/>");

                    if (item.Due != null)
                        returnVal.Append($"<span class='label'>Target Start:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Due)}").Append("<br/>");
                }

                // Extensions come after all other fields, and every goal ends with a break, so
                // consecutive goals stay separated even when a goal has no populated fields.
                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            // Runs once over the whole accumulated markup after the last goal, not once per entry.
            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }


    /// <summary>
    /// Renders each action like Goal does, then adds bold sub-blocks for triggers, conditions,
    /// inputs, outputs, related actions and dynamic values, plus timing, participants and behaviour
    /// lines. parentId is used only for documentation entries.
    /// </summary>
    public static HtmlString Action(List<ActionComponent> items, string parentId)
    {
        var returnVal = new StringBuilder();

        if (items != null && items.Any())
        {
            // Same numbering rule as Goal: a single action gets no number; otherwise non-null
            // actions are numbered from 1.
            int idx = 0;

            foreach (var data in items)
            {
                if (data == null) continue;

                if (items.Count > 1)
                    idx++;

                returnVal.Append($"<h3>Action {(idx == 0 ? "" : idx)}</h3>");

                // String fields are tested with IsNullOrEmpty, so an empty prefix, title,
                // description or text equivalent prints no label at all.
                if (!string.IsNullOrEmpty(data.Prefix))
                    returnVal.Append($"<span class='label'>Prefix:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Prefix)}").Append("<br/>");

                if (!string.IsNullOrEmpty(data.Title))
                    returnVal.Append($"<span class='label'>Title:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Title)}").Append("<br/>");

                if (!string.IsNullOrEmpty(data.Description))
                    returnVal.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Description)}").Append("<br/>");

                if (!string.IsNullOrEmpty(data.TextEquivalent))
                    returnVal.Append($"<span class='label'>Text Equivalent:</span> {FhirRenderingHelper.DataTypeObjectToString(data.TextEquivalent)}").Append("<br/>");

                // Enum-valued fields such as priority are nullable, so HasValue decides whether a
                // line is written.
                if (data.Priority.HasValue)
                    returnVal.Append($"<span class='label'>Priority:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Priority)}").Append("<br/>");

                foreach (var item in data.Code)
                    returnVal.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item)}").Append("<br/>");

                foreach (var item in data.Reason)
                    returnVal.Append($"<span class='label'>Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(item)}").Append("<br/>");

                foreach (var item in data.Documentation)
                    returnVal.Append(FhirRenderingHelper.RelatedArtifactAsString(item, parentId, "Documentation ")).Append("<br/>");

                // The whole GoalId list is converted in one call, so it yields a single Goal Id
                // line rather than one per id.
                if (data.GoalId.Any())
                    returnVal.Append($"<span class='label'>Goal Id:</span> {FhirRenderingHelper.DataTypeObjectToString(data.GoalId)}").Append("<br/>");

                if (data.Subject != null)
                    returnVal.Append($"<span class='label'>Subject:</span> {FhirRenderingHelper.ComplexDataTypeAsString(data.Subject)}").Append("<br/>");

                // Each trigger opens its own bold block, preceded by a break, and then lists type,
                // name, timing, data requirements and condition.
                foreach (var item in data.Trigger)
                {
                    returnVal.Append("<br/><b>Trigger</b><br/>");

                    if (item.Type.HasValue)
                        returnVal.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");

                    if (!string.IsNullOrEmpty(item.Name))
                        returnVal.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");

                    if (item.Timing != null)
                    {
                        // Timing is a choice element. A Timing value is rendered by TimingAsString
                        // with a null second argument; any other type falls back to the generic
                        // conversion.
                        if (item.Timing is Timing triggerTiming)
                            returnVal.Append(FhirRenderingHelper.TimingAsString(triggerTiming, null));
                        else
                            returnVal.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Timing)}").Append("<br/>");
                    }

                    // Each data requirement is rendered through Requirement, and its lines are
                    // appended directly with no heading of their own.
                    foreach (var req in item.Data)
                        returnVal.Append(Requirement(req));

                    // The condition is HTML-encoded before it is appended. A null condition passes
                    // null to HtmlEncode, which returns null, and appending a null string adds
                    // nothing.
                    returnVal.Append(System.Net.WebUtility.HtmlEncode(item.Condition?.ToString()));
                }

                // Each condition block shows the kind and then, if present, the expression
                // formatted by Expression.
                foreach (var item in data.Condition)
                {
                    returnVal.Append("<br/><b>Condition</b><br/>");

                    if (item.Kind.HasValue)
                        returnVal.Append($"<span class='label'>Participant Kind:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Kind)}").Append("<br/>");

                    if (item.Expression != null)
                        returnVal.Append(Expression(item.Expression));
                }

                // Inputs and outputs get a bold heading per requirement, so two inputs produce two
                // separate Input blocks.
                foreach (var req in data.Input)
                {
                    returnVal.Append("<br/><b>Input</b><br/>");
                    returnVal.Append(Requirement(req));
                }

                foreach (var req in data.Output)
                {
                    returnVal.Append("<br/><b>Output</b><br/>");
                    returnVal.Append(Requirement(req));
                }

                // Related actions list the target action id, the relationship and the offset, each
                // only when set.
                foreach (var item in data.RelatedAction)
                {
                    returnVal.Append("<br/><b>Related Action</b><br/>");

                    if (!string.IsNullOrEmpty(item.ActionId))
                        returnVal.Append($"<span class='label'>Action Id:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ActionId)}").Append("<br/>");

                    if (item.Relationship.HasValue)
                        returnVal.Append($"<span class='label'>Relationship:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Relationship)}").Append("<br/>");

                    if (item.Offset != null)
                        returnVal.Append($"<span class='label'>Offset:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Offset)}").Append("<br/>");
                }

                // Same choice-type handling as trigger timing, applied to the action's own timing.
                if (data.Timing != null)
                {
                    if (data.Timing is Timing timing)
                        returnVal.Append(FhirRenderingHelper.TimingAsString(timing, null));
                    else
                        returnVal.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Timing)}").Append("<br/>");
                }

                // Participants have no sub-heading; their type and role lines follow directly in
                // the action body.
                foreach (var item in data.Participant)
                {
                    if (item.Type.HasValue)
                        returnVal.Append($"<span class='label'>Participant Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");

                    if (item.Role != null)
                        returnVal.Append($"<span class='label'>Participant Role:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Role)}").Append("<br/>");
                }

                if (data.Type != null)
                    returnVal.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Type)}").Append("<br/>");

                // Each behaviour is optional and is written only when it holds a value.
                if (data.GroupingBehavior.HasValue)
                    returnVal.Append($"<span class='label'>Grouping Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(data.GroupingBehavior)}").Append("<br/>");

                if (data.SelectionBehavior.HasValue)
                    returnVal.Append($"<span class='label'>Selection Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(data.SelectionBehavior)}").Append("<br/>");

                if (data.RequiredBehavior.HasValue)
                    returnVal.Append($"<span class='label'>Required Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(data.RequiredBehavior)}").Append("<br/>");

                if (data.PrecheckBehavior.HasValue)
                    returnVal.Append($"<span class='label'>Precheck Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(data.PrecheckBehavior)}").Append("<br/>");

                if (data.CardinalityBehavior.HasValue)
                    returnVal.Append($"<span class='label'>Cardinality Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(data.CardinalityBehavior)}").Append("<br/>");

                if (data.Definition != null)
                    returnVal.Append($"<span class='label'>Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Definition)}").Append("<br/>");

                if (!string.IsNullOrEmpty(data.Transform))
                    returnVal.Append($"<span class='label'>Transform:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Transform)}").Append("<br/>");

                // Each dynamic value gets a bold heading, an optional path and then its
                // expression. Expression returns an empty string for a null expression, so in that
                // case only the closing break is added.
                foreach (var item in data.DynamicValue)
                {
                    returnVal.Append("<br/><b>Dynamic Value</b><br/>");
                    if (!string.IsNullOrEmpty(item.Path))
                        returnVal.Append($"<span class='label'>Path:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Path)}").Append("<br/>");

                    returnVal.Append(Expression(item.Expression));
                    returnVal.Append("<br/>");
                }

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }


    /// <summary>
    /// Formats an Expression as labelled lines for description, name, language, expression text and
    /// reference. It returns an empty string for null, so callers can append the result
    /// unconditionally. Name and Language are tested only for null, so an empty string there still
    /// prints a label, while an empty description or expression text is skipped.
    /// </summary>
    private static string Expression(Expression expression)
    {
        StringBuilder returnVal = new StringBuilder();

        if (expression != null)
        {
            if (!string.IsNullOrEmpty(expression.Description))
                returnVal.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(expression.Description)}").Append("<br/>");

            if (expression.Name != null)
                returnVal.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(expression.Name)}").Append("<br/>");

            if (expression.Language != null)
                returnVal.Append($"<span class='label'>Language:</span> {FhirRenderingHelper.DataTypeObjectToString(expression.Language)}").Append("<br/>");

            // Expression_ holds the expression text itself; C# does not allow a member to share
            // its enclosing type's name, hence the trailing underscore.
            if (!string.IsNullOrEmpty(expression.Expression_))
                returnVal.Append($"<span class='label'>Expression:</span> {FhirRenderingHelper.DataTypeObjectToString(expression.Expression_)}").Append("<br/>");

            if (expression.Reference != null)
                returnVal.Append($"<span class='label'>Reference:</span> {FhirRenderingHelper.DataTypeObjectToString(expression.Reference)}").Append("<br/>");
        }

        return returnVal.ToString();
    }


    /// <summary>
    /// Formats a DataRequirement as labelled lines for type, profile, subject, must-support, code
    /// and date filters, limit and sort, and returns an empty string for null. Filters and sort
    /// entries have no sub-heading, so their Path lines follow one another in filter order.
    /// </summary>
    private static string Requirement(DataRequirement requirement)
    {
        StringBuilder returnVal = new StringBuilder();

        if (requirement != null)
        {
            if (requirement.Type.HasValue)
                returnVal.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(requirement.Type)}").Append("<br/>");

            if (requirement.Profile != null)
                returnVal.Append($"<span class='label'>Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(requirement.Profile)}").Append("<br/>");

            if (requirement.Subject != null)
                returnVal.Append($"<span class='label'>Subject:</span> {FhirRenderingHelper.ComplexDataTypeAsString(requirement.Subject)}").Append("<br/>");

            if (requirement.MustSupport != null)
                returnVal.Append($"<span class='label'>Must Support:</span> {FhirRenderingHelper.DataTypeObjectToString(requirement.MustSupport)}").Append("<br/>");

            // Each code filter writes its path, search parameter and value set, skipping empty
            // strings, and its code when not null.
            foreach (var item in requirement.CodeFilter)
            {
                if (!string.IsNullOrEmpty(item.Path))
                    returnVal.Append($"<span class='label'>Path:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Path)}").Append("<br/>");

                if (!string.IsNullOrEmpty(item.SearchParam))
                    returnVal.Append($"<span class='label'>Search Param:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.SearchParam)}").Append("<br/>");

                if (!string.IsNullOrEmpty(item.ValueSet))
                    returnVal.Append($"<span class='label'>ValueSet:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.ValueSet)}").Append("<br/>");

                if (item.Code != null)
                    returnVal.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Code)}").Append("<br/>");
            }

            // Date filters follow the same pattern, with Value in place of value set and code.
            foreach (var item in requirement.DateFilter)
            {
                if (!string.IsNullOrEmpty(item.Path))
                    returnVal.Append($"<span class='label'>Path:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Path)}").Append("<br/>");

                if (!string.IsNullOrEmpty(item.SearchParam))
                    returnVal.Append($"<span class='label'>Search Param:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.SearchParam)}").Append("<br/>");

                if (item.Value != null)
                    returnVal.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Value)}").Append("<br/>");
            }

            // Limit is checked with HasValue rather than for a positive number, so a limit of 0 is
            // still printed.
            if (requirement.Limit.HasValue)
                returnVal.Append($"<span class='label'>Limit:</span> {FhirRenderingHelper.DataTypeObjectToString(requirement.Limit)}").Append("<br/>");

            // Sort entries print a path and a direction; an unset direction is omitted.
            foreach (var item in requirement.Sort)
            {
                if (!string.IsNullOrEmpty(item.Path))
                    returnVal.Append($"<span class='label'>Path:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Path)}").Append("<br/>");

                if (item.Direction.HasValue)
                    returnVal.Append($"<span class='label'>Direction:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Direction)}").Append("<br/>");
            }
        }

        return returnVal.ToString();
    }
}
