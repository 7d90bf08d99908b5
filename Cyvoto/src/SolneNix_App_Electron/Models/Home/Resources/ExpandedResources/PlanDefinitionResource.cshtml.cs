/*
 * Renders the read-only detail view of a FHIR PlanDefinition held in a PlanDefinitionDto.
 * ExecuteAsync writes, in order, the alerts partial from the DTO's Messages and a Details heading.
 * Next come seventeen labelled single values through FhirRenderingHelper.ObjectParameter, then
 * coded, contact, artifact and library sections. The Goal and Action sections go through
 * FhirPlanDefinitionRenderingHelper, followed by Identifiers and the shared common-fields partial
 * for the FHIR resource. Html and the other injected properties are set by the view activator
 * before ExecuteAsync runs. With a null model only a blank line is written.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.ExpandedResources
{
    #line hidden
    #nullable restore
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "SolneNixMiddleware\Views\_ViewImports.cshtml"
using Hl7.Fhir.Model;

#line default
#line hidden
#nullable disable
    #nullable restore
#line 2 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#nullable disable
    #nullable restore
#line 1 "SolneNixMiddleware\Views\_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
    #nullable restore
#line 2 "SolneNixMiddleware\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
    #nullable restore
#line 3 "SolneNixMiddleware\Views\_ViewImports.cshtml"
using SolneNix.Fhir.Dto;

#line default
#line hidden
#nullable disable
    #nullable restore
#line 5 "SolneNixMiddleware\Views\_ViewImports.cshtml"
using Cyvoto.Client.App.Models;

#line default
#line hidden
#nullable disable
    #nullable restore
#line 6 "SolneNixMiddleware\Views\_ViewImports.cshtml"
using Cyvoto.Client.App.Helpers;

#line default
#line hidden
#nullable disable
    // The Identifier metadata maps this class to
    // /Views/Home/Resources/ExpandedResources/PlanDefinitionResource.cshtml, the path the view
    // engine uses to find it, so the string must match that view's location.
    // CreateNewOnMetadataUpdate makes hot reload create a new type instead of changing this one.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/PlanDefinitionResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Resources_ExpandedResources_PlanDefinitionResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.PlanDefinitionDto>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// The page output is built by adding text in call order. The position of each Write below
        /// is the position of its section on the page, so reordering calls reorders the page.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Emitted ahead of the null check, so a null model still yields this blank line.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
  
    // All rendering below happens only inside this branch. The code reads Model.FhirPlanDefinition
    // members without checking them, so a non-null DTO must also carry a non-null
    // FhirPlanDefinition.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
                 // Messages on the DTO are rendered first so alerts sit above the details. The
                 // partial is awaited to completion before the heading is written.
                 Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable

            // Literal markup, written as-is without HTML encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// ObjectParameter takes any value together with the label to show beside it. Every plain field in
// this block uses it, from the Id string onwards.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 8 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Status is a FHIR code rather than text, yet it goes through the same helper, so turning it into
// display text happens inside ObjectParameter.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Status, "Status"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 9 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Name, "Name"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 10 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Title, "Title"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 11 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Url and Version are passed as the raw strings on the resource.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Url, "Url"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 12 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Version, "Version"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 13 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Subtitle, "Subtitle"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 14 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Experimental is a yes/no flag that may be unset. ObjectParameter decides how an empty value
// appears.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Experimental, "Experimental"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 15 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Date is handed over as held on the resource. No parsing or time-zone handling happens here.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Date, "Date"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 16 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Publisher, "Publisher"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 17 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Description, "Description"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Usage, "Usage"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Purpose, "Purpose"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 20 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.Copyright, "Copyright"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 21 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// ApprovalDate and LastReviewDate are passed through unchanged, like Date above.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.ApprovalDate, "Approval Date"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 22 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.LastReviewDate, "Last Review Date"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 23 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// EffectivePeriod is a Period with a start and an end. It is passed whole as one value under one
// label, so both ends are rendered by the helper.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPlanDefinition.EffectivePeriod, "Effective Period"));

#line default
#line hidden
#nullable disable

            // Separates the labelled single values above from the coded and list sections that
            // follow.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 25 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Type is one CodeableConcept, so it uses the Single variant. Jurisdiction and Topic hold lists
// and use CodeableConceptList.
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirPlanDefinition.Type, "Type"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 26 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// In FHIR, Subject is a choice element that can hold more than one kind of value, so it goes
// through the general ComplexDataType helper rather than a type-specific one.
Write(FhirRenderingHelper.ComplexDataType(Model.FhirPlanDefinition.Subject, "Subject"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 27 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirPlanDefinition.Jurisdiction, "Jurisdiction"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 28 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirPlanDefinition.Topic, "Topic"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 30 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Called without a label, so the helper's own heading applies to the Contact list.
Write(FhirRenderingHelper.Contacts(Model.FhirPlanDefinition.Contact));

#line default
#line hidden
#nullable disable

#nullable restore
#line 31 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// UseContext entries go to their own UsageContext helper, not the Contacts one.
Write(FhirRenderingHelper.UsageContext(Model.FhirPlanDefinition.UseContext));

#line default
#line hidden
#nullable disable

#nullable restore
#line 33 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Contacts is reused for Author, Editor, Reviewer and Endorser. The explicit label is the only
// thing that tells these four sections apart on the page.
Write(FhirRenderingHelper.Contacts(Model.FhirPlanDefinition.Author, "Author"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 34 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.Contacts(Model.FhirPlanDefinition.Editor, "Editor"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 35 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.Contacts(Model.FhirPlanDefinition.Reviewer, "Reviewer"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 36 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirRenderingHelper.Contacts(Model.FhirPlanDefinition.Endorser, "Endorser"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 38 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// RelatedArtifacts gets the resource Id along with the artifact list.
Write(FhirRenderingHelper.RelatedArtifacts(Model.FhirPlanDefinition.RelatedArtifact, Model.FhirPlanDefinition.Id));

#line default
#line hidden
#nullable disable

#nullable restore
#line 39 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Library is a list of plain strings, shown under one label by StringList.
Write(FhirRenderingHelper.StringList(Model.FhirPlanDefinition.Library, "Library"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 40 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Goal and Action use the PlanDefinition-specific helper. Each call also gets the resource Id next
// to its list.
Write(FhirPlanDefinitionRenderingHelper.Goal(Model.FhirPlanDefinition.Goal, Model.FhirPlanDefinition.Id));

#line default
#line hidden
#nullable disable

#nullable restore
#line 41 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
Write(FhirPlanDefinitionRenderingHelper.Action(Model.FhirPlanDefinition.Action, Model.FhirPlanDefinition.Id));

#line default
#line hidden
#nullable disable

#nullable restore
#line 43 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// Identifiers is rendered after all the resource-specific sections.
Write(FhirRenderingHelper.Identifiers(Model.FhirPlanDefinition.Identifier));

#line default
#line hidden
#nullable disable

#nullable restore
#line 45 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
// The shared partial gets the FHIR PlanDefinition itself, not the DTO, and is the last thing
// written inside the branch.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirPlanDefinition));

#line default
#line hidden
#nullable disable

#nullable restore
#line 47 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PlanDefinitionResource.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The activator sets these injected properties after creating the page and before
        /// rendering. The default! starting value only silences nullable analysis.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Typed to PlanDefinitionDto to match the page model. The alerts and common-fields
        /// partials are rendered through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.PlanDefinitionDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
