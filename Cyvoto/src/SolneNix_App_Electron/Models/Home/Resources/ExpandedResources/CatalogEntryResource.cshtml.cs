/*
 * Renders the detail view of a FHIR CatalogEntry held in a CatalogEntryDto. ExecuteAsync writes,
 * top to bottom, the DTO's alert messages, a Details heading, the entry's plain values, its coded
 * concepts, related entries, referenced item and identifiers, and finally a partial with the
 * fields every resource shares. The Html helper that runs both partials is injected by the
 * framework before ExecuteAsync is called, so rendering depends on that order. Warning 1591, for
 * public members without XML documentation, is off for the whole namespace and restored after it.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.ExpandedResources
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Logging;
    using SolneNix.Fhir.Dto;
    using SolneNix_App_Electron;
    using Cyvoto.Client.App.Helpers;
    #line 2 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\_ViewImports.cshtml"

    #line default
    #line hidden
#nullable restore
    #line 1 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
    using Hl7.Fhir.Model;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The identifier attribute ties this class to the view path it serves, which is how a request
    /// for that view reaches this page; the second attribute makes a run-time code edit produce a
    /// new type rather than alter this one in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/CatalogEntryResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_CatalogEntryResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.CatalogEntryDto>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Streams the page into the output buffer in source order, so moving a Write call moves
        /// that block in the HTML; warning 1998 (async method without await) is suppressed around
        /// it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // This newline is written before the null check, so a null model yields a page holding
            // only this line break.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"

    
    // A null DTO skips every block below; past this check each line reads Model.FhirCatalogEntry,
    // so a non-null DTO must also carry the resource.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // Alerts are written first so any messages on the DTO appear above the details; the partial
   // gets Model.Messages, not the DTO, as its model, and is awaited so its output lands before the
   // heading.
   Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            // WriteLiteral emits this markup as-is, without HTML encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 8 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // Scalar block: each property is paired with the label shown beside it; Id is the resource's
   // logical id, kept apart from the business identifiers rendered near the end.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.Orderable, "Orderable"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // ValidityPeriod and ValidTo both go through ObjectParameter, so that helper accepts a period
   // as well as a single date value.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.ValidityPeriod, "Validity Period"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.ValidTo, "Valid To"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirCatalogEntry.LastUpdated, "Last Updated"));

#line default
#line hidden
#nullable disable
            // The break separates the plain values above from the structured blocks below.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 15 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // Type is a single coded concept; the next three properties are lists and use the list renderer
   // instead.
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirCatalogEntry.Type, "Type"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptList(Model.FhirCatalogEntry.Classification, "Classification"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptList(Model.FhirCatalogEntry.AdditionalCharacteristic, "Additional Characteristic"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptList(Model.FhirCatalogEntry.AdditionalClassification, "Additional Classification"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // Related entries go through the catalog-entry helper with no label argument, unlike the
   // general helpers used around it.
   Write(FhirCatalogEntryRenderingHelper.RelatedEntry(Model.FhirCatalogEntry.RelatedEntry));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // ReferencedItem is one reference, rendered with the single-reference helper under its own
   // label.
   Write(FhirRenderingHelper.Resource(Model.FhirCatalogEntry.ReferencedItem, "Referenced Item"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // Additional identifiers are written before the main ones; the label passed is "Additional "
   // with a trailing space, while the next call passes no label and takes the helper's default.
   Write(FhirRenderingHelper.Identifiers(Model.FhirCatalogEntry.AdditionalIdentifier, "Additional "));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   Write(FhirRenderingHelper.Identifiers(Model.FhirCatalogEntry.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
   // The shared-fields partial is given the FHIR resource itself rather than the DTO, and runs
   // last so those fields sit under everything specific to a catalog entry.
   Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirCatalogEntry));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\CatalogEntryResource.cshtml"
    
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Properties marked for injection are assigned by the view activator after construction;
        /// default! only quiets the nullable warning until then, so none of them may be read in a
        /// constructor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected URL helper for building links from this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for invoking view components from this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for writing JSON into the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is typed to CatalogEntryDto, matching this page's model; it is the helper both
        /// PartialAsync calls in ExecuteAsync go through.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.CatalogEntryDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
