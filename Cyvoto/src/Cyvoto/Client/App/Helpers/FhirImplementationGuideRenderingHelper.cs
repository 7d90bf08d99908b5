/*
 * Turns four parts of a FHIR ImplementationGuide into HTML fragments for display, one static
 * method each: the definition, the manifest, the depends-on list and the global list. Every method
 * follows the same path. It builds labelled lines in a StringBuilder, formatting each present
 * value with FhirRenderingHelper.DataTypeObjectToString and ending it with a break, then appends
 * whatever AddAnyExtensions returns. It then prepends an h3 heading once something has been
 * written, passes the builder to FhirRenderingHelper.TidyUpNewLines and wraps the text in an
 * HtmlString. A null input, or a null or empty list, skips all of this and yields an empty
 * HtmlString, and no state is kept between calls.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers;

public static class FhirImplementationGuideRenderingHelper
{
    /// <summary>
    /// Renders the definition's groupings, resources, page, parameters and templates in that fixed
    /// order, each field only when it is non-null, so the output order follows this method rather
    /// than the input. A null definition yields an empty HtmlString with no heading.
    /// </summary>
    public static HtmlString Definition(ImplementationGuide.DefinitionComponent definition)
    {
        var builder = new StringBuilder();

        if (definition != null)
        {
            // The Any check only guards the loop; an empty grouping list would add nothing either
            // way, and the other list sections below use the same pattern.
            if (definition.Grouping != null && definition.Grouping.Any())
            {
                foreach (var item in definition.Grouping)
                {
                    if (item.Name != null)
                    {
                        builder.Append($"<span class='label'>Group Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                    }
                    if (item.Description != null)
                    {
                        builder.Append($"<span class='label'>Group Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
                    }
                }
            }

            if (definition.Resource != null && definition.Resource.Any())
            {
                foreach (var item in definition.Resource)
                {
                    if (item.Reference != null)
                    {
                        // The reference is appended exactly as ResourceAsString returns it, with
                        // no label or break added here, unlike the labelled fields around it.
                        builder.Append(FhirRenderingHelper.ResourceAsString(item.Reference));
                    }
                    if (item.FhirVersion != null)
                    {
                        builder.Append($"<span class='label'>Resource Fhir Version:</span> {FhirRenderingHelper.DataTypeObjectToString(item.FhirVersion)}").Append("<br/>");
                    }
                    if (item.Name != null)
                    {
                        builder.Append($"<span class='label'>Resource Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                    }
                    if (item.Description != null)
                    {
                        builder.Append($"<span class='label'>Resource Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
                    }
                    if (item.Example != null)
                    {
                        builder.Append($"<span class='label'>Resource Example:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Example)}").Append("<br/>");
                    }
                }
            }

            // Page is a single component rather than a list, so only its own name, title and
            // generation are shown and nothing inside it is walked further.
            if (definition.Page != null)
            {
                if (definition.Page.Name != null)
                {
                    builder.Append($"<span class='label'>Page Name:</span> {FhirRenderingHelper.DataTypeObjectToString(definition.Page.Name)}").Append("<br/>");
                }
                if (definition.Page.Title != null)
                {
                    builder.Append($"<span class='label'>Page Title:</span> {FhirRenderingHelper.DataTypeObjectToString(definition.Page.Title)}").Append("<br/>");
                }
                if (definition.Page.Generation != null)
                {
                    builder.Append($"<span class='label'>Page Generation:</span> {FhirRenderingHelper.DataTypeObjectToString(definition.Page.Generation)}").Append("<br/>");
                }
            }

            if (definition.Parameter != null && definition.Parameter.Any())
            {
                foreach (var item in definition.Parameter)
                {
                    if (item.Code != null)
                    {
                        builder.Append($"<span class='label'>Parameter Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                    }
                    if (item.Value != null)
                    {
                        builder.Append($"<span class='label'>Parameter Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                    }
                }
            }

            if (definition.Template != null && definition.Template.Any())
            {
                foreach (var item in definition.Template)
                {
                    if (item.Code != null)
                    {
                        builder.Append($"<span class='label'>Template Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                    }
                    if (item.Source != null)
                    {
                        builder.Append($"<span class='label'>Template Source:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Source)}").Append("<br/>");
                    }
                    if (item.Scope != null)
                    {
                        builder.Append($"<span class='label'>Template Scope:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Scope)}").Append("<br/>");
                    }
                }
            }

            // The break is appended even when AddAnyExtensions contributes nothing, so the builder
            // is never empty after this line.
            builder.Append(FhirRenderingHelper.AddAnyExtensions(definition.Extension)).Append("<br/>");

            // Because of the break appended just above, this test is always true at this point, so
            // any non-null definition gets the Definition heading, even one whose fields are all
            // null.
            if (builder.Length > 0)
            {
                // Inserting at index 0 places the heading in front of content that was built
                // first, which is how the heading can depend on whether anything was written; the
                // extra break closes the section.
                builder.Insert(0, "<h3>Definition</h3>").Append("<br/>");
            }

            // The builder itself is passed, so TidyUpNewLines can change its text before ToString
            // reads it.
            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// Renders the manifest's rendering value, resources, pages, image and other value in that
    /// order. Unlike Definition, each resource and each page entry is closed with an extra break,
    /// which visually separates consecutive entries. A null manifest yields an empty HtmlString.
    /// </summary>
    public static HtmlString Manifest(ImplementationGuide.ManifestComponent manifest)
    {
        var builder = new StringBuilder();

        if (manifest != null)
        {
            if (manifest.Rendering != null)
            {
                builder.Append($"<span class='label'>Rendering:</span> {FhirRenderingHelper.DataTypeObjectToString(manifest.Rendering)}").Append("<br/>");
            }

            if (manifest.Resource != null && manifest.Resource.Any())
            {
                foreach (var item in manifest.Resource)
                {
                    if (item.Reference != null)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(item.Reference));
                    }
                    if (item.Example != null)
                    {
                        builder.Append($"<span class='label'>Resource Example:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Example)}").Append("<br/>");
                    }
                    // This break is added for every resource entry, even one with neither
                    // reference nor example set, so such an entry still leaves one empty line.
                    builder.Append("<br/>");
                }
            }

            if (manifest.Page != null && manifest.Page.Any())
            {
                foreach (var item in manifest.Page)
                {
                    if (item.Name != null)
                    {
                        builder.Append($"<span class='label'>Page Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                    }
                    if (item.Title != null)
                    {
                        builder.Append($"<span class='label'>Page Title:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Title)}").Append("<br/>");
                    }
                    if (item.Anchor != null)
                    {
                        builder.Append($"<span class='label'>Page Anchor:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Anchor)}").Append("<br/>");
                    }
                    // Same separator as for resources: each page entry ends with its own break,
                    // whether or not any of its three fields were present.
                    builder.Append("<br/>");
                }
            }

            if (manifest.Image != null)
            {
                builder.Append($"<span class='label'>Image:</span> {FhirRenderingHelper.DataTypeObjectToString(manifest.Image)}").Append("<br/>");
            }

            if (manifest.Other != null)
            {
                builder.Append($"<span class='label'>Other:</span> {FhirRenderingHelper.DataTypeObjectToString(manifest.Other)}").Append("<br/>");
            }

            builder.Append(FhirRenderingHelper.AddAnyExtensions(manifest.Extension)).Append("<br/>");

            // As in Definition, the extension line above always leaves text behind, so a non-null
            // manifest always gets the Manifest heading.
            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Manifest</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// Renders each dependency's uri, package id and version, then that entry's extensions and a
    /// break; null entries in the list are skipped entirely.
    /// </summary>
    public static HtmlString DependsOn(List<ImplementationGuide.DependsOnComponent> dependsOn)
    {
        var builder = new StringBuilder();

        if (dependsOn != null && dependsOn.Any())
        {
            foreach (var item in dependsOn)
            {
                // A null entry contributes nothing, not even the break, so it leaves no gap
                // between the entries around it.
                if (item != null)
                {
                    if (item.Uri != null)
                    {
                        builder.Append($"<span class='label'>Uri:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Uri)}").Append("<br/>");
                    }
                    if (item.PackageId != null)
                    {
                        builder.Append($"<span class='label'>Package Id:</span> {FhirRenderingHelper.DataTypeObjectToString(item.PackageId)}").Append("<br/>");
                    }
                    if (item.Version != null)
                    {
                        builder.Append($"<span class='label'>Version:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Version)}").Append("<br/>");
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            // Unlike Definition and Manifest this can be false: for a list holding only nulls, for
            // example two null entries, nothing was appended, so no heading is added and an empty
            // HtmlString results.
            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Depends On</h3>").Append("<br/>");
            }

            // Runs even when the builder is still empty, as long as the list itself had at least
            // one element.
            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// Renders each global entry's type and profile followed by its extensions and a break, with
    /// the same null-entry and heading rules as DependsOn.
    /// </summary>
    public static HtmlString Global(List<ImplementationGuide.GlobalComponent> global)
    {
        var builder = new StringBuilder();

        if (global != null && global.Any())
        {
            foreach (var item in global)
            {
                if (item != null)
                {
                    if (item.Type != null)
                    {
                        builder.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    if (item.Profile != null)
                    {
                        builder.Append($"<span class='label'>Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Profile)}").Append("<br/>");
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Global</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }
}
