/*
 * Renders the detail view of a FHIR ChargeItem carried by a ChargeItemDto. After the DTO's alerts
 * and a Details heading, ExecuteAsync writes ten plain values of the charge item, then its code
 * and reasons, product, performers, notes and a run of single and multiple references. It finishes
 * with the identifiers and a partial for fields every resource shares. Everything is appended to
 * the page output in that fixed order, using the injected Html helper for both partials. Warning
 * 1591 for undocumented public members is turned off for the namespace and restored afterwards.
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
    #line 1 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
    using Hl7.Fhir.Model;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The identifier attribute binds this class to its view path, which is how the view is
    /// located; the second attribute has live code edits replace this type with a new one instead
    /// of changing it in place.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/ChargeItemResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_ChargeItemResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.ChargeItemDto>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Appends each section to the output as it goes, so the call order below is exactly the
        /// on-page order. Warning 1998 is suppressed around the method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Emitted before the null check, so a null model still produces this one newline and
            // nothing else.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"

    
    // When the DTO is null nothing below runs; when it is present, Model.FhirChargeItem is
    // dereferenced on every line and must be non-null as well.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Alerts lead the page so DTO messages show above the data; the partial's model is
   // Model.Messages, and awaiting it keeps its output ahead of the heading.
   Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            // Markup written verbatim, with no encoding applied.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 8 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Scalar block: each property is handed to ObjectParameter with its display label, beginning
   // with the logical id of the resource.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // DefinitionUri is written as a plain value here, while DefinitionCanonical is written
   // separately at the end of this block.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.DefinitionUri, "Definition Uri"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Occurrence can hold different kinds of value; all of them are passed to the same scalar
   // renderer unchanged.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.Occurrence, "Occurrence"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Quantity, FactorOverride and PriceOverride are consecutive, so the amounts that affect the
   // charge sit together, followed by the reason for overriding them.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.Quantity, "Quantity"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.FactorOverride, "Factor Override"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.PriceOverride, "Price Override"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.OverrideReason, "Override Reason"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // EnteredDate is shown as its own value, separate from Occurrence above.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.EnteredDate, "Entered Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItem.DefinitionCanonical, "Definition Canonical"));

#line default
#line hidden
#nullable disable
            // The break marks the end of the plain values and the start of structured sections.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 19 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Code holds one coded concept; Reason on the next line is a list and uses the list renderer.
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirChargeItem.Code, "Code"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptList(Model.FhirChargeItem.Reason, "Reason"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Product is passed to the general complex-type renderer rather than to the reference or
   // coded-concept helpers, since it can hold either kind of value.
   Write(FhirRenderingHelper.ComplexDataType(Model.FhirChargeItem.Product, "Product"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Performers go through the ChargeItem-specific helper, with no label, unlike the general
   // helpers on either side.
   Write(FhirChargeItemRenderingHelper.Performers(Model.FhirChargeItem.Performer));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Notes are annotations, shown under the label "Notes".
   Write(FhirRenderingHelper.Annotations(Model.FhirChargeItem.Note, "Notes"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // PartOf is a list of references and uses the plural helper; the single-reference calls that
   // follow each take one reference.
   Write(FhirRenderingHelper.Resources(Model.FhirChargeItem.PartOf, "Part Of"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Subject, Context, the two organizations, CostCenter and Enterer are each one reference,
   // rendered one after another in this order.
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.Subject, "Subject"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.Context, "Context"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.PerformingOrganization, "Performing Organization"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.RequestingOrganization, "Requesting Organization"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.CostCenter, "Cost Center"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirChargeItem.Enterer, "Enterer"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Service, Account and SupportingInformation are lists of references, so they use Resources
   // rather than Resource.
   Write(FhirRenderingHelper.Resources(Model.FhirChargeItem.Service, "Service"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resources(Model.FhirChargeItem.Account, "Account"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   Write(FhirRenderingHelper.Resources(Model.FhirChargeItem.SupportingInformation, "Supporting Information"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // Identifiers are written after all charge-item content and take the helper's default label.
   Write(FhirRenderingHelper.Identifiers(Model.FhirChargeItem.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
   // The shared-fields partial receives the FHIR resource, not the DTO, and comes last beneath all
   // charge-item-specific sections.
   Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirChargeItem));

#line default
#line hidden
#nullable disable
#nullable restore
#line 38 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemResource.cshtml"
    
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected properties are filled in by the view activator once the page exists; default!
        /// only mutes the nullable warning, so they are null if read before that.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for generating URLs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for invoking view components.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for writing JSON output.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to ChargeItemDto to match the page model; both PartialAsync calls in ExecuteAsync
        /// run through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.ChargeItemDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
