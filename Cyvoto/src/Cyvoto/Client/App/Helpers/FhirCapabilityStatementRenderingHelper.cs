/*
 * Turns parts of a FHIR CapabilityStatement (messaging, documents, REST entries, implementation
 * and software details) into HTML fragments for display. Each public method builds its markup in a
 * StringBuilder as "label: value" lines ended by <br/> tags. It puts an <h3> heading in front only
 * when something was written, passes the builder to FhirRenderingHelper.TidyUpNewLines and wraps
 * the text in an HtmlString. RestComponents hands each REST entry to the private RestComponent
 * method, which walks its security, resources, search parameters and operations. Values are
 * formatted through FhirRenderingHelper.DataTypeObjectToString, and the methods share no state, so
 * they can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.CapabilityStatement;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers;

/// <summary>
/// Every method creates its own StringBuilder, so calls from several views need no coordination.
/// Each public method returns an empty HtmlString for null or empty input instead of throwing.
/// </summary>
public static class FhirCapabilityStatementRenderingHelper
{
    #region Public and Internal methods

    /// <summary>
    /// Renders every non-null messaging entry, with an extra &lt;br/&gt; between the output of
    /// successive entries. For endpoints, the address gets a labelled line while the protocol is
    /// appended bare, with no label or break of its own.
    /// </summary>
    public static HtmlString Messaging(List<MessagingComponent>? messaging)
    {
        var renderer = new StringBuilder();
        // The Any check makes an empty list behave like null: nothing is rendered and the tidy-up
        // step is skipped.
        if (messaging != null && messaging.Any())
        {
            foreach (var message in messaging)
            {
                // Null entries are skipped before the separator check, so they add no break.
                if (message == null)
                {
                    continue;
                }

                // The separator depends on the builder length, not on the loop index, so nothing
                // goes before the first entry that produces output. An entry that renders nothing
                // still adds a <br/> once earlier entries wrote text. Example: entries A
                // (documentation only), B (nothing set) and C (reliable cache only) give A's line,
                // <br/>, <br/>, C's line.
                if (renderer.Length > 0)
                {
                    renderer.Append("<br/>");
                }

                // ReliableCache is a nullable value, so HasValue rather than a null check decides
                // whether the line appears; a zero value still produces the line.
                if (message.ReliableCache.HasValue)
                {
                    renderer.Append(
                        $"<span class='label'>Reliable Cache:</span> {FhirRenderingHelper.DataTypeObjectToString(message.ReliableCache)}")
                         .Append("<br/>");
                }

                if (message.Documentation != null)
                {
                    renderer.Append(
                        $"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(message.Documentation)}")
                        .Append("<br/>");
                }

                // Empty endpoint lists are skipped. The labelled line after the endpoint loop is
                // written once per message whenever the list is non-empty, even if every endpoint
                // in it is null.
                if (message.Endpoint != null && message.Endpoint.Any())
                {
                    foreach (var endpoint in message.Endpoint)
                    {
                        if (endpoint == null)
                        {
                            continue;
                        }

                        // Both a null and an empty address skip the line.
                        if (!string.IsNullOrEmpty(endpoint.Address))
                        {
                            renderer.Append(
                                $"<span class='label'>Endpoint Address:</span> {FhirRenderingHelper.DataTypeObjectToString(endpoint.Address)}")
                                .Append("<br/>");
                        }

                        // The protocol text is appended without a trailing <br/>, so whatever is
                        // written next continues on the same line.
                        if (endpoint.Protocol != null)
                        {
                            renderer.Append(FhirRenderingHelper.DataTypeObjectToString(endpoint.Protocol));
                        }
                    }

                    renderer.Append(
                        $"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(message.ReliableCache)}")
                        .Append("<br/>");
                }
            }

            // The heading is put in front only after all entries are rendered, so a list holding
            // only null or unset entries returns an empty string with no heading.
            if (renderer.Length > 0)
            {
                renderer.Insert(0, "<h3>Messaging</h3>").Append("<br/>");
            }

            // Runs on the finished builder, heading included, and only inside the non-empty
            // branch.
            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        // HtmlString marks the text as ready-made markup, so Razor writes it out without
        // HTML-encoding it.
        return new HtmlString(renderer.ToString());
    }
    /// <summary>
    /// Follows the same layout as Messaging for document entries: profile, documentation and mode,
    /// each on its own labelled line.
    /// </summary>
    public static HtmlString Documents(List<DocumentComponent> documents)
    {
        var renderer = new StringBuilder();
        // documents is declared non-nullable but is still checked, so a null list returns an empty
        // HtmlString.
        if (documents != null && documents.Any())
        {
            foreach (var document in documents)
            {
                if (document == null)
                {
                    continue;
                }

                // As in Messaging, the <br/> between entries depends on the builder length, so an
                // entry that renders nothing still adds a break after earlier output.
                if (renderer.Length > 0)
                {
                    renderer.Append("<br/>");
                }

                // Both null and empty profile strings count as absent.
                if (!string.IsNullOrEmpty(document.Profile))
                {
                    renderer.Append(
                            $"<span class='label'>Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(document.Profile)}")
                        .Append("<br/>");
                }

                if (document.Documentation != null)
                {
                    renderer.Append(
                            $"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(document.Documentation)}")
                        .Append("<br/>");
                }

                // Mode is a nullable enum, so its presence is tested with HasValue.
                if (document.Mode.HasValue)
                {
                    renderer.Append(
                            $"<span class='label'>Mode:</span> {FhirRenderingHelper.DataTypeObjectToString(document.Mode)}")
                        .Append("<br/>");
                }
            }

            // The heading appears only when at least one field of some entry was written.
            if (renderer.Length > 0)
            {
                renderer.Insert(0, "<h3>Documents</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        return new HtmlString(renderer.ToString());
    }
    /// <summary>
    /// Renders each REST entry through RestComponent and joins the fragments. Each fragment brings
    /// its own heading and trailing break.
    /// </summary>
    public static HtmlString RestComponents(List<RestComponent>? restComponents)
    {
        var renderer = new StringBuilder();
        if (restComponents != null && restComponents.Any())
        {
            // A single entry gets no number: RestComponent receives null, and the heading turns it
            // into empty text, giving "Rest Component " with no digit.
            if (restComponents.Count == 1)
            {
                renderer.Append(RestComponent(restComponents[0], null));
            }
            else
            {
                // Numbers run from 1 to Count while the list index is i - 1, so with three entries
                // the headings read Rest Component 1, 2 and 3 for indexes 0, 1 and 2.
                for (var i = 1; i <= restComponents.Count; i++)
                {
                    renderer.Append(RestComponent(restComponents[i - 1], i));
                }
            }

            // Called once on the combined text of all entries, not once per fragment.
            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        return new HtmlString(renderer.ToString());
    }
    /// <summary>
    /// Renders the implementation block: description, URL, custodian, then extensions. A null
    /// implementation returns an empty HtmlString.
    /// </summary>
    public static HtmlString Implementation(ImplementationComponent? implementation)
    {
        var renderer = new StringBuilder();
        if (implementation != null)
        {
            if (!string.IsNullOrEmpty(implementation.Description))
            {
                renderer.Append(
                    $"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(implementation.Description)}")
                    .Append("<br/>");
            }

            if (!string.IsNullOrEmpty(implementation.Url))
            {
                renderer.Append(
                    $"<span class='label'>Url:</span> {FhirRenderingHelper.DataTypeObjectToString(implementation.Url)}")
                    .Append("<br/>");
            }

            // The text from ResourceAsString is appended as returned, with no label or <br/> added
            // around it here.
            if (implementation.Custodian != null)
            {
                renderer.Append(FhirRenderingHelper.ResourceAsString(implementation.Custodian));
            }

            // The extensions text and a <br/> are appended whatever the extension list holds, even
            // when it is empty.
            renderer.Append(FhirRenderingHelper.AddAnyExtensions(implementation.Extension)).Append("<br/>");

            // The previous line always appends at least a <br/>, so this test holds for every
            // non-null implementation, and the heading appears even when no field is set.
            if (renderer.Length > 0)
            {
                renderer.Insert(0, "<h3>Implementation</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        return new HtmlString(renderer.ToString());
    }
    /// <summary>
    /// Follows the same pattern as Implementation for the software block: name, version and release
    /// date, then extensions. A null argument returns an empty HtmlString.
    /// </summary>
    public static HtmlString Software(SoftwareComponent? software)
    {
        var renderer = new StringBuilder();
        if (software != null)
        {
            if (!string.IsNullOrEmpty(software.Name))
            {
                renderer.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(software.Name)}")
                        .Append("<br/>");
            }

            if (!string.IsNullOrEmpty(software.Version))
            {
                renderer.Append(
                    $"<span class='label'>Version:</span> {FhirRenderingHelper.DataTypeObjectToString(software.Version)}")
                    .Append("<br/>");
            }

            // Presence is judged on the string form of the release date; null or empty skips the
            // line.
            if (!string.IsNullOrEmpty(software.ReleaseDate))
            {
                renderer.Append(
                        $"<span class='label'>Release Date:</span> {FhirRenderingHelper.DataTypeObjectToString(software.ReleaseDate)}")
                    .Append("<br/>");
            }

            // As in Implementation, the extensions text and a <br/> are always appended.
            renderer.Append(FhirRenderingHelper.AddAnyExtensions(software.Extension)).Append("<br/>");
            // Because of the break just appended, this test holds for any non-null software, so
            // the "Software Component" heading is always inserted.
            if (renderer.Length > 0)
            {
                renderer.Insert(0, "<h3>Software Component</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        return new HtmlString(renderer.ToString());
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Builds the HTML for one REST entry in a fixed order: mode, documentation, security,
    /// resources with their details, then entry-level search parameters and operations, and finally
    /// the heading. i is the 1-based number shown in the heading, or null for none. It returns a
    /// plain string so RestComponents can join the fragments before a single tidy-up pass.
    /// </summary>
    private static string RestComponent(RestComponent? rest, int? i)
    {
        var renderer = new StringBuilder();
        // A null entry returns an empty string with no heading. The numbering in RestComponents
        // still counts it, so later entries keep their positions.
        if (rest != null)
        {
            if (rest.Mode.HasValue)
            {
                renderer.Append(
                        $"<span class='label'>Mode:</span> {FhirRenderingHelper.DataTypeObjectToString(rest.Mode)}")
                    .Append("<br/>");
            }

            if (rest.Documentation != null)
            {
                renderer.Append(
                        $"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(rest.Documentation)}")
                    .Append("<br/>");
            }

            // The security section is written only when the element exists; its fields are then
            // checked one by one.
            if (rest.Security != null)
            {
                // The bold Security title and a leading break are written whenever the security
                // element exists, even if none of its fields are set.
                renderer.Append("<br/>").Append("<b>Security</b>").Append("<br/>");
                if (rest.Security.Description != null)
                {
                    renderer.Append(
                            $"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(rest.Security.Description)}")
                        .Append("<br/>");
                }

                // Cors is a nullable boolean, so an explicit false still produces a line.
                if (rest.Security.Cors.HasValue)
                {
                    renderer.Append(
                            $"<span class='label'>Cors:</span> {FhirRenderingHelper.DataTypeObjectToString(rest.Security.Cors)}")
                        .Append("<br/>");
                }

                // Each non-null service is rendered by CodingListToString and followed by a <br/>.
                if (rest.Security.Service != null && rest.Security.Service.Any())
                {
                    foreach (var service in rest.Security.Service)
                    {
                        if (service == null)
                        {
                            continue;
                        }

                        renderer.Append(FhirRenderingHelper.CodingListToString(service));
                        renderer.Append("<br/>");
                    }
                }
            }

            // The Resources title is written only when the list has at least one entry.
            if (rest.Resource != null && rest.Resource.Any())
            {
                renderer.Append("<br/>").Append("<b>Resources</b>").Append("<br/>");
                // Resource fields are written in a fixed order as labelled lines. Nullable flags
                // and enums use HasValue, so false values still appear.
                foreach (var resource in rest.Resource)
                {
                    // A resource without a type skips only this line; its other fields are still
                    // rendered.
                    if (resource.Type != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.Type)}")
                            .Append("<br/>");
                    }

                    if (!string.IsNullOrEmpty(resource.Profile))
                    {
                        renderer.Append(
                                $"<span class='label'>Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.Profile)}")
                            .Append("<br/>");
                    }

                    if (resource.Documentation != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.Documentation)}")
                            .Append("<br/>");
                    }

                    // Null interactions are skipped. The code and the documentation are each
                    // printed only when present.
                    if (resource.Interaction != null && resource.Interaction.Any())
                    {
                        foreach (var interaction in resource.Interaction)
                        {
                            if (interaction == null)
                            {
                                continue;
                            }

                            if (interaction.Code.HasValue)
                            {
                                renderer.Append(
                                        $"<span class='label'>Interaction Code:</span> {FhirRenderingHelper.DataTypeObjectToString(interaction.Code)}")
                                    .Append("<br/>");
                            }

                            if (interaction.Documentation != null)
                            {
                                renderer.Append(
                                        $"<span class='label'>Interaction Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(interaction.Documentation)}")
                                    .Append("<br/>");
                            }
                        }
                    }

                    // Versioning is a nullable enum, so its line appears whenever any value is
                    // set.
                    if (resource.Versioning.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Versioning:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.Versioning)}")
                            .Append("<br/>");
                    }

                    if (resource.ReadHistory.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Read History:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.ReadHistory)}")
                            .Append("<br/>");
                    }

                    if (resource.UpdateCreate.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Update Create:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.UpdateCreate)}")
                            .Append("<br/>");
                    }

                    if (resource.ConditionalCreate.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Conditional Create:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.ConditionalCreate)}")
                            .Append("<br/>");
                    }

                    if (resource.ConditionalRead.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Conditional Read:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.ConditionalRead)}")
                            .Append("<br/>");
                    }

                    if (resource.ConditionalDelete.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Conditional Delete:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.ConditionalDelete)}")
                            .Append("<br/>");
                    }

                    if (resource.ConditionalUpdate.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Conditional Update:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.ConditionalUpdate)}")
                            .Append("<br/>");
                    }

                    // Both a null and an empty policy list skip the line.
                    if (resource.ReferencePolicy != null && resource.ReferencePolicy.Any())
                    {
                        // string.Join calls ToString on each element, so two policies show as
                        // their enum names joined by ", ", for example "Literal, Logical". A null
                        // element becomes empty text.
                        var policy = string.Join(", ", resource.ReferencePolicy);
                        renderer.Append(
                                $"<span class='label'>Reference Policy:</span> {FhirRenderingHelper.DataTypeObjectToString(policy)}")
                            .Append("<br/>");
                    }

                    // Only null is checked here, so an empty include list still writes the label
                    // line.
                    if (resource.SearchInclude != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Search Include:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.SearchInclude)}")
                            .Append("<br/>");
                    }

                    if (resource.SearchRevInclude != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Search Rev Include:</span> {FhirRenderingHelper.DataTypeObjectToString(resource.SearchRevInclude)}")
                            .Append("<br/>");
                    }

                    // Resource-level search parameters print name, definition, documentation and
                    // type, each only when present; null parameters are skipped.
                    if (resource.SearchParam != null && resource.SearchParam.Any())
                    {
                        foreach (var searchParam in resource.SearchParam)
                        {
                            if (searchParam == null)
                            {
                                continue;
                            }

                            if (!string.IsNullOrEmpty(searchParam.Name))
                            {
                                renderer.Append(
                                        $"<span class='label'>Search Param Name:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Name)}")
                                    .Append("<br/>");
                            }

                            if (!string.IsNullOrEmpty(searchParam.Definition))
                            {
                                renderer.Append(
                                        $"<span class='label'>Search Param Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Definition)}")
                                    .Append("<br/>");
                            }

                            if (searchParam.Documentation != null)
                            {
                                renderer.Append(
                                        $"<span class='label'>Search Param Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Documentation)}")
                                    .Append("<br/>");
                            }

                            if (searchParam.Type.HasValue)
                            {
                                renderer.Append(
                                        $"<span class='label'>Search Param Type:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Type)}")
                                    .Append("<br/>");
                            }
                        }
                    }

                    // Resource-level operations use the same pattern, with name, definition and
                    // documentation.
                    if (resource.Operation != null && resource.Operation.Any())
                    {
                        foreach (var operation in resource.Operation)
                        {
                            if (operation == null)
                            {
                                continue;
                            }

                            if (!string.IsNullOrEmpty(operation.Name))
                            {
                                renderer.Append(
                                        $"<span class='label'>Operation Name:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Name)}")
                                    .Append("<br/>");
                            }

                            if (!string.IsNullOrEmpty(operation.Definition))
                            {
                                renderer.Append(
                                        $"<span class='label'>Operation Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Definition)}")
                                    .Append("<br/>");
                            }

                            if (operation.Documentation != null)
                            {
                                renderer.Append(
                                        $"<span class='label'>Operation Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Documentation)}")
                                    .Append("<br/>");
                            }
                        }
                    }

                    if (resource.Interaction != null && resource.Interaction.Any())
                    {
                        foreach (var interaction in resource.Interaction)
                        {
                            if (interaction == null)
                            {
                                continue;
                            }

                            if (interaction.Code.HasValue)
                            {
                                renderer.Append(
                                        $"<span class='label'>Interaction Code:</span> {FhirRenderingHelper.DataTypeObjectToString(interaction.Code)}")
                                    .Append("<br/>");
                            }

                            if (interaction.Documentation != null)
                            {
                                renderer.Append(
                                        $"<span class='label'>Interaction Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(interaction.Documentation)}")
                                    .Append("<br/>");
                            }
                        }
                    }

                    // A trailing break after each resource leaves a blank line between resources
                    // in the rendered list.
                    renderer.Append("<br/>");
                }
            }

            // Search parameters set on the REST entry itself use the same labels as the
            // resource-level ones but have no section title, so they follow straight after the
            // last resource.
            if (rest.SearchParam != null && rest.SearchParam.Any())
            {
                foreach (var searchParam in rest.SearchParam)
                {
                    if (searchParam == null)
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(searchParam.Name))
                    {
                        renderer.Append(
                                $"<span class='label'>Search Param Name:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Name)}")
                            .Append("<br/>");
                    }

                    if (!string.IsNullOrEmpty(searchParam.Definition))
                    {
                        renderer.Append(
                                $"<span class='label'>Search Param Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Definition)}")
                            .Append("<br/>");
                    }

                    if (searchParam.Documentation != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Search Param Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Documentation)}")
                            .Append("<br/>");
                    }

                    if (searchParam.Type.HasValue)
                    {
                        renderer.Append(
                                $"<span class='label'>Search Param Type:</span> {FhirRenderingHelper.DataTypeObjectToString(searchParam.Type)}")
                            .Append("<br/>");
                    }
                }
            }

            // Entry-level operations also have no title and come after the entry-level search
            // parameters.
            if (rest.Operation != null && rest.Operation.Any())
            {
                foreach (var operation in rest.Operation)
                {
                    if (operation == null)
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(operation.Name))
                    {
                        renderer.Append(
                                $"<span class='label'>Operation Name:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Name)}")
                            .Append("<br/>");
                    }

                    if (!string.IsNullOrEmpty(operation.Definition))
                    {
                        renderer.Append(
                                $"<span class='label'>Operation Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Definition)}")
                            .Append("<br/>");
                    }

                    if (operation.Documentation != null)
                    {
                        renderer.Append(
                                $"<span class='label'>Operation Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(operation.Documentation)}")
                            .Append("<br/>");
                    }
                }
            }

            // The heading is added only if some content was written, so an entry with no fields
            // set gives an empty string. When i is null, the heading text ends after "Rest
            // Component ".
            if (renderer.Length > 0)
            {
                renderer.Insert(0, $"<h3>Rest Component {i}</h3>").Append("<br/>");
            }
        }

        // Returned as a plain string, not an HtmlString; RestComponents wraps the combined result.
        return renderer.ToString();
    }

    #endregion
}
