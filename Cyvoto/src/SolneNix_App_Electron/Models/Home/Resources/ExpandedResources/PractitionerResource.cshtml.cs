/*
 * Renders the read-only detail view of a FHIR Practitioner held in a PractitionerDto. ExecuteAsync
 * first renders the alerts partial from the DTO's Messages and a Details heading. Then come five
 * labelled single values via FhirRenderingHelper.ObjectParameter and the list sections for names,
 * addresses, photos, telecoms and communication. Qualifications go through
 * FhirPractitionerRenderingHelper, followed by Identifiers and the shared common-fields partial.
 * With a null model only a blank line is written.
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
#line 2 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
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
    // The Identifier metadata binds this class to
    // /Views/Home/Resources/ExpandedResources/PractitionerResource.cshtml, the path the view
    // engine resolves it by. CreateNewOnMetadataUpdate makes hot reload replace the type rather
    // than edit it.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/PractitionerResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Resources_ExpandedResources_PractitionerResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.PractitionerDto>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Output grows strictly in call order, so the sequence of Write calls below is the layout
        /// of the page.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Written before the null check, so it is output in every case.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
  
    // The body reads Model.FhirPractitioner members without checks, so a non-null DTO must also
    // hold a Practitioner.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
                 // Alerts from the DTO's Messages are rendered and awaited before any detail
                 // markup.
                 Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable

            // Raw markup, not HTML-encoded.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
// Each ObjectParameter call pairs one value with its label. The Id, Active, Gender, BirthDate and
// Language values all go through this one helper whatever their type.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitioner.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 8 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitioner.Active, "Active"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 9 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitioner.Gender, "Gender"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 10 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitioner.BirthDate, "Birth Date"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 11 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPractitioner.Language, "Language"));

#line default
#line hidden
#nullable disable

            // Ends the single-value block before the list sections.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 13 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.Names(Model.FhirPractitioner.Name));

#line default
#line hidden
#nullable disable

#nullable restore
#line 14 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.Addresses(Model.FhirPractitioner.Address));

#line default
#line hidden
#nullable disable

#nullable restore
#line 15 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
// Unlike Person, Practitioner already holds a list of photos, so the list goes straight to
// Attachments under the plural label "Photos". The resource Id is passed as well.
Write(FhirRenderingHelper.Attachments(Model.FhirPractitioner.Photo, "Photos", Model.FhirPractitioner.Id));

#line default
#line hidden
#nullable disable

#nullable restore
#line 16 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.Telecoms(Model.FhirPractitioner.Telecom));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
// Communication is passed as a list of coded concepts and shown under one label.
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirPractitioner.Communication, "Communication"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
// Qualifications use the Practitioner-specific helper rather than FhirRenderingHelper.
Write(FhirPractitionerRenderingHelper.Qualifications(Model.FhirPractitioner.Qualification));

#line default
#line hidden
#nullable disable

#nullable restore
#line 21 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirPractitioner.Identifier));

#line default
#line hidden
#nullable disable

#nullable restore
#line 23 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
// The common-fields partial receives the FHIR Practitioner, not the DTO, and is rendered last.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirPractitioner));

#line default
#line hidden
#nullable disable

#nullable restore
#line 25 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PractitionerResource.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The activator fills these properties before ExecuteAsync runs. The default! starting
        /// value only quiets nullable warnings.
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
        /// Typed to PractitionerDto. Both PartialAsync calls go through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.PractitionerDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
