/*
 * Renders the detail view of a FHIR ChargeItemDefinition wrapped in a ChargeItemDefinitionDto.
 * ExecuteAsync first writes the DTO's alerts and a Details heading, then sixteen plain-valued
 * properties of the definition, then contacts, usage contexts, jurisdictions, its code, instances,
 * applicability rules and identifiers. It closes with a partial that shows the fields common to
 * all resources. Each step writes straight into the page output in order, and the injected Html
 * helper drives both partials. Warning 1591 on undocumented public members is disabled for the
 * namespace and re-enabled after it.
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
    #line 1 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
    using Hl7.Fhir.Model;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The identifier attribute links this class to its view path so lookups for that view resolve
    /// here; the other attribute makes a code edit during a live run create a fresh type instead of
    /// patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/ChargeItemDefinitionResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_ChargeItemDefinitionResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.ChargeItemDefinitionDto>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole page by appending to the output buffer; since nothing is collected and
        /// sorted first, the order of calls here is the order of sections on screen. Warning 1998
        /// is suppressed around the method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Written unconditionally, so even a null model produces this single line break.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"

    
    // Only the DTO is tested for null; every block below dereferences
    // Model.FhirChargeItemDefinition, which must therefore be set whenever the DTO is.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Messages attached to the DTO render above the details; the alerts partial receives
   // Model.Messages as its model and is awaited before anything else is written.
   Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            // Raw markup, written without encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 8 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Plain-value block: each call passes one property and the label displayed with it, starting
   // with the resource's logical id.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Url and Version are shown side by side, two separate values rendered one after the other.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Url, "Url"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Version, "Version"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Title, "Title"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // DerivedFromUri goes through the same scalar renderer as the text fields, so a list-valued
   // property is handed over whole rather than split into rows.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.DerivedFromUri, "Derived From Uri"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Experimental is passed as-is to ObjectParameter, which turns the flag into text along with
   // everything else in this block.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Experimental, "Experimental"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Date, ApprovalDate and LastReviewDate are separate properties, each written under its own
   // label in the order listed here.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Date, "Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Publisher, "Publisher"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Description, "Description"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Copyright, "Copyright"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.ApprovalDate, "Approval Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.LastReviewDate, "Last Review Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // EffectivePeriod uses the scalar renderer too, so ObjectParameter accepts a period as well as
   // simple values.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.EffectivePeriod, "Effective Period"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // PartOf and Replaces are shown as plain values like Url above, not through the reference
   // renderers used further down.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.PartOf, "Part Of"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirChargeItemDefinition.Replaces, "Replaces"));

#line default
#line hidden
#nullable disable
            // This break divides the scalar values from the structured sections that follow.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 25 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Contacts take a label; the usage-context call after it passes none and relies on the helper's
   // default.
   Write(FhirRenderingHelper.Contacts(Model.FhirChargeItemDefinition.Contact, "Contact"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.UsageContext(Model.FhirChargeItemDefinition.UseContext));

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Jurisdiction is a list of coded concepts, whereas Code on the next call holds exactly one and
   // uses the single renderer.
   Write(FhirRenderingHelper.CodeableConceptList(Model.FhirChargeItemDefinition.Jurisdiction, "Jurisdiction"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirChargeItemDefinition.Code, "Code"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Instance is a list of references, rendered with the plural Resources helper.
   Write(FhirRenderingHelper.Resources(Model.FhirChargeItemDefinition.Instance, "Instance"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Applicability rules go through the ChargeItemDefinition-specific helper, without a label,
   // because the general helpers are not used for this property.
   Write(FhirChargeItemDefinitionRenderingHelper.Applicability(Model.FhirChargeItemDefinition.Applicability));

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // Business identifiers come after all definition-specific content and are passed without a
   // label.
   Write(FhirRenderingHelper.Identifiers(Model.FhirChargeItemDefinition.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
   // The shared-fields partial gets the FHIR resource rather than the DTO and is written last,
   // below everything specific to charge item definitions.
   Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirChargeItemDefinition));

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ChargeItemDefinitionResource.cshtml"
    
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Each injected property is set by the view activator after the page is constructed;
        /// default! suppresses the nullable warning until then, so reading one earlier would find
        /// null.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected URL helper available to the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for rendering view components.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for emitting JSON into the markup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to ChargeItemDefinitionDto so it matches the page model; ExecuteAsync calls
        /// PartialAsync on it for both the alerts and the shared fields.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.ChargeItemDefinitionDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
