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
#line 2 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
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
    // Razor page for one Procedure record, typed to ProcedureDto. It has the most sections of
    // these pages: codes, performers, devices, notes, single references and reference lists.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/ProcedureResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Resources_ExpandedResources_ProcedureResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.ProcedureDto>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output follows call order. Only the alert and shared-field partials are awaited.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // This line break is written before the model check, so every request gets it; moving
            // it inside the if block would make a null model produce completely empty output.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
  
    // A null model renders only a line break. Model.FhirProcedure is dereferenced unguarded inside
    // this block.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                 // Alerts render first so they appear above the details heading.
                 Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable

            // WriteLiteral emits this markup as written, with no HTML encoding. It therefore comes
            // after the awaited alerts and before the first field row, which keeps messages above
            // the heading.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// The Id is shown as an ordinary row. Unlike the Person and PlanDefinition pages, no later call
// here takes the Id as an extra argument, because this page has no attachment, artifact, goal or
// action section.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 8 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// The label strings are plain display text and carry no binding to the element, so a renamed label
// changes only what the reader sees.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.Status, "Status"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 9 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Performed can hold more than one data type but is still passed to ObjectParameter with the plain
// scalar fields.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.Performed, "Performed"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 10 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Language is a single code, so it takes the plain scalar path; the coded lists further down need
// their own helpers.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.Language, "Language"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 11 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Instantiates Canonical and Instantiates Uri sit next to each other so the two ways of naming
// what the procedure follows appear as neighbouring rows.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.InstantiatesCanonical, "Instantiates Canonical"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 12 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirProcedure.InstantiatesUri, "Instantiates Uri"));

#line default
#line hidden
#nullable disable

            // This break ends the scalar rows; everything from here to the identifiers is coded or
            // structured data.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 14 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Status reason, category, code and outcome each hold one CodeableConcept, so they use the Single
// variant.
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirProcedure.StatusReason, "Status Reason"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 15 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Category comes before Code here, so the broad grouping is read before the specific procedure
// code.
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirProcedure.Category, "Category"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 16 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirProcedure.Code, "Code"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 17 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Outcome ends the single coded values; the List helper calls that follow accept many concepts for
// one label.
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirProcedure.Outcome, "Outcome"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Complication is a list of coded values, rendered with the CodeableConcept list helper.
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirProcedure.Complication, "Complication"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Body Site follows Complication, and each list gets its own label and its own call, so an empty
// list only affects its own section.
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirProcedure.BodySite, "Body Site"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 21 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Follow Up ends the coded lists, just before the blocks that only the Procedure helper renders.
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirProcedure.FollowUp, "Follow Up"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 22 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Performers and focal devices carry nested structure, so the Procedure-specific helper renders
// them.
Write(FhirProcedureRenderingHelper.Performers(Model.FhirProcedure.Performer));

#line default
#line hidden
#nullable disable

#nullable restore
#line 23 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Like Performers, this call takes no label argument; the element list is its only input.
Write(FhirProcedureRenderingHelper.FocalDevices(Model.FhirProcedure.FocalDevice));

#line default
#line hidden
#nullable disable

#nullable restore
#line 24 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Notes go through the shared Annotations helper with an explicit Note label rather than through a
// Procedure-specific helper.
Write(FhirRenderingHelper.Annotations(Model.FhirProcedure.Note, "Note"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 25 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Each single reference below is followed by a lone semicolon that only closes the Razor statement
// and writes nothing.
Write(FhirRenderingHelper.Resource(Model.FhirProcedure.Subject, "Subject"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 25 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                                                            ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 26 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Encounter is one reference, like Subject above, so it takes the single-reference call and its
// label.
Write(FhirRenderingHelper.Resource(Model.FhirProcedure.Encounter, "Encounter"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 26 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                                                              ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 27 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Recorder and Asserter come one after the other, so who recorded the procedure and who asserted
// it appear side by side.
Write(FhirRenderingHelper.Resource(Model.FhirProcedure.Recorder, "Recorder"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 27 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                                                             ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 28 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirProcedure.Asserter, "Asserter"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 28 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                                                             ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 29 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Location closes the single references; from the next call on, each section can hold several
// references under one label.
Write(FhirRenderingHelper.Resource(Model.FhirProcedure.Location, "Location"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 29 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
                                                             ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 30 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Reasons pass both the references and the coded reasons to one call, so they render under a
// single Reason label. Used items further down are combined the same way.
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.ReasonReference, "Reason", Model.FhirProcedure.ReasonCode));

#line default
#line hidden
#nullable disable

#nullable restore
#line 31 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Report passes only references and a label, with no third coded argument, so it renders as a pure
// reference list.
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.Report, "Report"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 32 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// ComplicationDetail is a list of references, distinct from the coded Complication list above.
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.ComplicationDetail, "Complication Detail"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 33 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// As with Reason, the references go first and the codes go third, so the two sources share one
// Used section rather than two.
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.UsedReference, "Used", Model.FhirProcedure.UsedCode));

#line default
#line hidden
#nullable disable

#nullable restore
#line 34 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Based On and Part Of come last among the reference lists and tie this procedure to other records
// it follows from or belongs to.
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.BasedOn, "Based On"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 35 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirProcedure.PartOf, "Part Of"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 37 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// Identifiers come after every reference section and before the shared fields, the same order the
// other detail pages use.
Write(FhirRenderingHelper.Identifiers(Model.FhirProcedure.Identifier));

#line default
#line hidden
#nullable disable

#nullable restore
#line 39 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
// The shared fields partial gets the FHIR Procedure, not the DTO, and always renders last.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirProcedure));

#line default
#line hidden
#nullable disable

#nullable restore
#line 41 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\ProcedureResource.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Injected at page activation. The default! initializers exist only for nullable analysis.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Each injected property has a private setter, so only page activation assigns it; other
        /// code can read these helpers but cannot replace them.
        /// </summary>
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
        /// Typed to ProcedureDto so that Html.PartialAsync runs in this page's view context.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.ProcedureDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
