/*
 * Renders the detail view of a FHIR Claim carried by a ClaimDto. ExecuteAsync writes the DTO's
 * alerts and a Details heading, then the claim's plain values, its coded concepts and its single
 * references. Next come the nested parts of a claim, such as related claims, payee, care team,
 * diagnoses, insurance and items, each handed to a claim-specific helper, then identifiers and a
 * partial for fields shared by every resource. All of it is appended to the page in that order,
 * and the injected Html helper runs both partials. Warning 1591 for undocumented public members is
 * disabled for the namespace and restored after it.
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
    #line 1 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
    using Hl7.Fhir.Model;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The identifier attribute maps this class to its view path so that requests for the view land
    /// here; the next attribute has live code edits produce a new type instead of modifying this
    /// one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/ClaimResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_ClaimResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.ClaimDto>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Appends output section by section; since each awaited partial completes before the next
        /// write, the sequence here is the on-screen sequence. Warning 1998 is suppressed around
        /// the method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Written ahead of the null check, so a null model renders as this single newline.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"

    
    // A null DTO renders nothing further; a present DTO must also carry Model.FhirClaim, because
    // each block below dereferences it without a check.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Alerts go on top so messages from the DTO appear before the data; the partial takes
   // Model.Messages as its model.
   Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            // Written verbatim, without HTML encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 8 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Scalar block: each property and its label go to ObjectParameter, starting with the claim's
   // logical id.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Use is an enumerated value passed as-is; ObjectParameter receives it like any other value.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.Use, "Use"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // BillablePeriod is a period, passed to the same scalar renderer as the Created date below it.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.BillablePeriod, "Billable Period"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.Created, "Created"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Total is a money amount and is the last plain value before the break.
   Write(FhirRenderingHelper.ObjectParameter(Model.FhirClaim.Total, "Total"));

#line default
#line hidden
#nullable disable
            // The break separates the plain values from the coded and referenced sections.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 15 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Type, SubType, Priority and FundsReserve each hold exactly one coded concept, so all four use
   // the single renderer.
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirClaim.Type, "Type"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirClaim.SubType, "Sub Type"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirClaim.Priority, "Priority"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirClaim.FundsReserve, "Funds Reserve"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Each of the following eight calls renders one reference under its own label, beginning with
   // the patient the claim concerns.
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Patient, "Patient"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Enterer, "Enterer"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Insurer, "Insurer"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Provider, "Provider"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Prescription and OriginalPrescription are separate references, rendered one after the other.
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Prescription, "Prescription"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.OriginalPrescription, "Original Prescription"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Referral, "Referral"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirRenderingHelper.Resource(Model.FhirClaim.Facility, "Facility"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // From here the nested parts of the claim go through FhirClaimRenderingHelper, one call per
   // property and without labels, in the order written here.
   Write(FhirClaimRenderingHelper.Relateds(Model.FhirClaim.Related));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Payee is passed as a single object, unlike the list-valued parts on the lines around it.
   Write(FhirClaimRenderingHelper.Payee(Model.FhirClaim.Payee));

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirClaimRenderingHelper.CareTeams(Model.FhirClaim.CareTeam));

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirClaimRenderingHelper.SupportingInfos(Model.FhirClaim.SupportingInfo));

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Diagnosis entries are handed to Diagnosises, named as it stands, which takes the whole list.
   Write(FhirClaimRenderingHelper.Diagnosises(Model.FhirClaim.Diagnosis));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirClaimRenderingHelper.Procedures(Model.FhirClaim.Procedure));

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   Write(FhirClaimRenderingHelper.Insurances(Model.FhirClaim.Insurance));

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Accident is one object rather than a list, handled by its own claim helper.
   Write(FhirClaimRenderingHelper.Accident(Model.FhirClaim.Accident));

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Items are written last among the claim-specific parts, just before identifiers.
   Write(FhirClaimRenderingHelper.Items(Model.FhirClaim.Item));

#line default
#line hidden
#nullable disable
#nullable restore
#line 38 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // Identifiers take the helper's default label and come after all claim-specific content.
   Write(FhirRenderingHelper.Identifiers(Model.FhirClaim.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 39 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
   // The shared-fields partial is given the FHIR resource rather than the DTO, and its output
   // closes the page under everything specific to the claim.
   Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirClaim));

#line default
#line hidden
#nullable disable
#nullable restore
#line 40 "K:\_new_sf\C#\SqlOnFire_App_Wasm\Views\Home\Resources\ExpandedResources\ClaimResource.cshtml"
    
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The view activator sets each injected property after construction; default! only
        /// suppresses the nullable warning, so they are null until the page is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Injected helper for building URLs.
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
        /// Injected helper for serializing JSON into the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to ClaimDto to match this page's model; ExecuteAsync uses it for the alerts
        /// partial and the shared-fields partial.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.ClaimDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
