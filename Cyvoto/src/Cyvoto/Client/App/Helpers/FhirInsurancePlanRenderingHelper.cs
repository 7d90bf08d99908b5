/*
 * Turns the contact, coverage and plan lists of a FHIR InsurancePlan into HTML fragments, one
 * static method per list. Each method walks its list and skips null entries, writing a labelled
 * line and a break for every value present. Nested lists are walked with inner foreach loops and
 * flattened into consecutive lines. Each entry then gets its extensions and a break, and an h3
 * heading is prepended only if something was written. The builder goes through
 * FhirRenderingHelper.TidyUpNewLines before being wrapped in an HtmlString, and a null or empty
 * list yields an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers;

public static class FhirInsurancePlanRenderingHelper
{
    /// <summary>
    /// For each contact, renders purpose, name, telecoms and address; the name goes through
    /// FhirRenderingHelper.Name and each telecom through FhirRenderingHelper.Telecom with a null
    /// second argument, while the other fields use DataTypeObjectToString.
    /// </summary>
    public static HtmlString Contact(List<InsurancePlan.ContactComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    if (item.Purpose != null)
                    {
                        builder.Append($"<span class='label'>Purpose:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Purpose)}").Append("<br/>");
                    }
                    if (item.Name != null)
                    {
                        builder.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.Name(item.Name)}").Append("<br/>");
                    }
                    // Each telecom gets its own labelled line, so a contact with two telecoms
                    // shows the Telecom label twice.
                    foreach (var t in item.Telecom)
                    {
                        builder.Append($"<span class='label'>Telecom:</span> {FhirRenderingHelper.Telecom(t, null)}").Append("<br/>");
                    }
                    if (item.Address != null)
                    {
                        builder.Append($"<span class='label'>Address:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Address)}").Append("<br/>");
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            // True whenever at least one entry was non-null, because every such entry appends at
            // least the break after its extensions.
            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Contact</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// For each coverage, renders its type, network references and benefits, descending from each
    /// benefit into its limits. No sub-headings separate these levels, so the labels carry Benefit
    /// and Benefit Limit prefixes to show where a line belongs.
    /// </summary>
    public static HtmlString Coverage(List<InsurancePlan.CoverageComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    if (item.Type != null)
                    {
                        builder.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    foreach (var n in item.Network)
                    {
                        // Network references are appended as ResourceAsString returns them,
                        // without a label or break of their own.
                        builder.Append(FhirRenderingHelper.ResourceAsString(n));
                    }
                    foreach (var b in item.Benefit)
                    {
                        if (b.Type != null)
                        {
                            builder.Append($"<span class='label'>Benefit Type:</span> {FhirRenderingHelper.DataTypeObjectToString(b.Type)}").Append("<br/>");
                        }
                        // IsNullOrEmpty skips an empty requirement string as well as a null one,
                        // so a requirement of "" produces no line.
                        if (!string.IsNullOrEmpty(b.Requirement))
                        {
                            builder.Append($"<span class='label'>Benefit Requirement:</span> {FhirRenderingHelper.DataTypeObjectToString(b.Requirement)}").Append("<br/>");
                        }
                        foreach (var l in b.Limit)
                        {
                            if (l.Value != null)
                            {
                                builder.Append($"<span class='label'>Benefit Limit Value:</span> {FhirRenderingHelper.DataTypeObjectToString(l.Value)}").Append("<br/>");
                            }
                            if (l.Code != null)
                            {
                                builder.Append($"<span class='label'>Benefit Limit Code:</span> {FhirRenderingHelper.DataTypeObjectToString(l.Code)}").Append("<br/>");
                            }
                        }
                    }

                    // Extensions are read from the coverage entry only; those on its benefits and
                    // limits are not rendered.
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Coverage</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// For each plan, renders identifiers, type, coverage-area and network references, general
    /// costs and specific costs in that order, flattening every nested cost into labelled lines.
    /// </summary>
    public static HtmlString Plan(List<InsurancePlan.PlanComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    foreach (var i in item.Identifier)
                    {
                        // Each identifier is formatted by IdentifierAsString on its own labelled
                        // line.
                        builder.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.IdentifierAsString(i)}").Append("<br/>");
                    }
                    if (item.Type != null)
                    {
                        builder.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    foreach (var c in item.CoverageArea)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(c));
                    }
                    foreach (var n in item.Network)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(n));
                    }
                    foreach (var c in item.GeneralCost)
                    {
                        if (c.Type != null)
                        {
                            builder.Append($"<span class='label'>General Cost Type:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Type)}").Append("<br/>");
                        }
                        // GroupSize is a nullable value, so HasValue tests presence rather than
                        // size; a group size of 0 still has a value and is shown.
                        if (c.GroupSize.HasValue)
                        {
                            builder.Append($"<span class='label'>General Cost Group Size:</span> {FhirRenderingHelper.DataTypeObjectToString(c.GroupSize)}").Append("<br/>");
                        }
                        if (c.Cost != null)
                        {
                            builder.Append($"<span class='label'>General Cost:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Cost)}").Append("<br/>");
                        }
                        // As with benefit requirements, an empty comment string is skipped along
                        // with null.
                        if (!string.IsNullOrEmpty(c.Comment))
                        {
                            builder.Append($"<span class='label'>General Cost Comment:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Comment)}").Append("<br/>");
                        }
                    }
                    // Specific costs nest three levels deep: the category, then each benefit, then
                    // each of that benefit's costs with its type, applicability, qualifiers and
                    // value, all written as consecutive lines with no separator between benefits
                    // or costs.
                    foreach (var c in item.SpecificCost)
                    {
                        if (c.Category != null)
                        {
                            builder.Append($"<span class='label'>Specific Cost Category:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Category)}").Append("<br/>");
                        }
                        foreach (var b in c.Benefit)
                        {
                            if (b.Type != null)
                            {
                                builder.Append($"<span class='label'>Specific Cost Benefit Type:</span> {FhirRenderingHelper.DataTypeObjectToString(b.Type)}").Append("<br/>");
                            }
                            foreach (var cost in b.Cost)
                            {
                                if (cost.Type != null)
                                {
                                    builder.Append($"<span class='label'>Specific Cost Benefit Type:</span> {FhirRenderingHelper.DataTypeObjectToString(cost.Type)}").Append("<br/>");
                                }
                                if (cost.Applicability != null)
                                {
                                    builder.Append($"<span class='label'>Specific Cost Benefit Applicability:</span> {FhirRenderingHelper.DataTypeObjectToString(cost.Applicability)}").Append("<br/>");
                                }
                                // One labelled line per qualifier, so a cost with three qualifiers
                                // writes three Qualifier lines.
                                foreach (var q in cost.Qualifiers)
                                {
                                    builder.Append($"<span class='label'>Specific Cost Benefit Qualifier:</span> {FhirRenderingHelper.DataTypeObjectToString(q)}").Append("<br/>");
                                }
                                if (cost.Value != null)
                                {
                                    builder.Append($"<span class='label'>Specific Cost Benefit Value:</span> {FhirRenderingHelper.DataTypeObjectToString(cost.Value)}").Append("<br/>");
                                }
                            }
                        }
                    }

                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Plan</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }
}
