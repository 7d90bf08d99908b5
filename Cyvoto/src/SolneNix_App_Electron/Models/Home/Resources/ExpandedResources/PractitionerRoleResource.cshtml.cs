/*
 * Renders the read-only detail view of a FHIR PractitionerRole held in a PractitionerRoleDto.
 * ExecuteAsync writes the alerts partial from the DTO's Messages and a Details heading, then four
 * labelled single values through FhirRenderingHelper.ObjectParameter. Next come the coded lists
 * and telecoms, and the availability sections from FhirPractitionerRoleRenderingHelper. After
 * these are the references to the practitioner, organization, locations, services and endpoints,
 * followed by Identifiers and the shared common-fields partial. Single references go through
 * Resource and lists of references through Resources. With a null model only a blank line is
 * written.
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
#line 2 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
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
    // The Identifier metadata links this class to
    // /Views/Home/Resources/ExpandedResources/PractitionerRoleResource.cshtml, the path the view
    // engine uses to locate it. CreateNewOnMetadataUpdate has hot reload create a new type instead
    // of changing this one.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/PractitionerRoleResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Resources_ExpandedResources_PractitionerRoleResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.PractitionerRoleDto>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each Write adds to the output in the order it runs, so the order of calls below sets the
        /// order of sections on the page.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Comes before the null check, so it is written even for a null model.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
  
    // Inside this branch Model.FhirPractitionerRole is read directly, so a non-null DTO must carry
    // a role resource.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
                 // Alerts come first and are awaited, so messages appear above the details.
                 Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable

            // Literal heading markup, written without encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// ObjectParameter pairs each value with a label. Id and Active are the first of the four single
// values.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitionerRole.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 8 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitionerRole.Active, "Active"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 9 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// Period is passed as one object, so how its start and end appear is decided by the helper.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitionerRole.Period, "Period"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 10 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// AvailabilityExceptions is free text, shown like any other labelled value.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitionerRole.AvailabilityExceptions, "Availability Exceptions"));

#line default
#line hidden
#nullable disable

            // Separates the single values from the list and reference sections.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 12 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// Code and Specialty are both lists of coded concepts, so they share CodeableConceptList and
// differ only by label.
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirPractitionerRole.Code, "Code"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 13 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirPractitionerRole.Specialty, "Specialty"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 14 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.Telecoms(Model.FhirPractitionerRole.Telecom));

#line default
#line hidden
#nullable disable

#nullable restore
#line 16 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// AvailableTime and NotAvailable use the PractitionerRole-specific helper. Both get their lists
// without a label.
Write(FhirPractitionerRoleRenderingHelper.AvailableTime(Model.FhirPractitionerRole.AvailableTime));

#line default
#line hidden
#nullable disable

#nullable restore
#line 17 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirPractitionerRoleRenderingHelper.NotAvailable(Model.FhirPractitionerRole.NotAvailable));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// Resource takes one reference and a label. Practitioner and Organization are each single
// references on the role.
Write(FhirRenderingHelper.Resource(Model.FhirPractitionerRole.Practitioner, "Practitioner"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirPractitionerRole.Organization, "Organization"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
                                                               ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 20 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// Location, HealthcareService and Endpoint hold lists of references, so they use the plural
// Resources helper.
Write(FhirRenderingHelper.Resources(Model.FhirPractitionerRole.Location, "Location"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 21 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirPractitionerRole.HealthcareService, "Healthcare Service"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 22 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirPractitionerRole.Endpoint, "Endpoint"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 24 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// Identifiers follow all the resource-specific sections.
Write(FhirRenderingHelper.Identifiers(Model.FhirPractitionerRole.Identifier));

#line default
#line hidden
#nullable disable

#nullable restore
#line 26 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
// The shared partial is given the FHIR PractitionerRole itself, not the DTO, and is rendered last.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirPractitionerRole));

#line default
#line hidden
#nullable disable

#nullable restore
#line 28 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerRoleResource.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Set by the view activator after the page is created and before it renders. The default!
        /// starting value only silences nullable analysis.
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
        /// Typed to PractitionerRoleDto to match the page model. The two partials are rendered
        /// through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.PractitionerRoleDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
