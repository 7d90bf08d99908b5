/*
 * Renders the read-only detail view of a FHIR Person held in a PersonDto, writing HTML in one
 * fixed top-to-bottom order. ExecuteAsync first renders the shared alerts partial from the DTO's
 * Messages. It then writes a Details heading, labelled single values through
 * FhirRenderingHelper.ObjectParameter, list sections through the other FhirRenderingHelper
 * methods, and the Link section through FhirPersonRenderingHelper. It ends with the common-fields
 * partial. With a null model only a blank line is written.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.ExpandedResources
{
    #line hidden
    #nullable restore
    using System;
    using System.Collections.Generic;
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
#line 2 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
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
    // The Identifier metadata ties this class to the view path
    // /Views/Home/Resources/ExpandedResources/PersonResource.cshtml, and the view engine finds the
    // page by that path, so the string must match the view's location. CreateNewOnMetadataUpdate
    // makes hot reload bring in a new type rather than change this one in place.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/PersonResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Home_Resources_ExpandedResources_PersonResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.PersonDto>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each Write and WriteLiteral call adds to the page output in the order it is reached, so
        /// moving a call moves its section on the page.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Written before the null check, so it appears even when no model was passed.
            WriteLiteral("\r\n");
#nullable restore
#line 3 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
  
    // Everything after this sits inside this branch. From here on the code reads Model.FhirPerson
    // members directly, so callers must pass a DTO whose FhirPerson is set.
    if (Model is not null)
    {

#line default
#line hidden
#nullable disable

#nullable restore
#line 6 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
                 // Alerts come first so that messages on the DTO show above the details. The await
                 // lets the partial finish before anything else is written.
                 Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable

            // WriteLiteral writes the markup without HTML encoding.
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
// ObjectParameter pairs a value with a display label. The same call takes the string Id, the
// Active flag, the Gender code and the BirthDate below, so formatting for each type is left to the
// helper.
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPerson.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 8 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPerson.Active, "Active"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 9 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPerson.Gender, "Gender"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 10 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirPerson.BirthDate, "Birth Date"));

#line default
#line hidden
#nullable disable

            // Separates the single values above from the list sections below.
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 12 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
// Names, Addresses and Telecoms get the whole list from the resource and no label.
Write(FhirRenderingHelper.Names(Model.FhirPerson.Name));

#line default
#line hidden
#nullable disable

#nullable restore
#line 13 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.Addresses(Model.FhirPerson.Address));

#line default
#line hidden
#nullable disable

#nullable restore
#line 14 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
// Person has at most one Photo, but Attachments takes a list, so the photo is wrapped in a
// one-element list. If Photo is null, that list holds one null entry. The resource Id is passed
// along as well.
Write(FhirRenderingHelper.Attachments(new List<Hl7.Fhir.Model.Attachment>() { Model.FhirPerson.Photo }, "Photo", Model.FhirPerson.Id));

#line default
#line hidden
#nullable disable

#nullable restore
#line 15 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.Telecoms(Model.FhirPerson.Telecom));

#line default
#line hidden
#nullable disable

#nullable restore
#line 17 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
// Link entries go through the Person-specific helper rather than FhirRenderingHelper.
Write(FhirPersonRenderingHelper.Components(Model.FhirPerson.Link));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirPerson.ManagingOrganization, "Managing Organization"));

#line default
#line hidden
#nullable disable

#nullable restore
#line 18 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
                                                                                                  ;

#line default
#line hidden
#nullable disable

#nullable restore
#line 19 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirPerson.Identifier));

#line default
#line hidden
#nullable disable

#nullable restore
#line 21 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
// The common-fields partial gets the FHIR Person itself rather than the DTO. It is rendered last.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirPerson));

#line default
#line hidden
#nullable disable

#nullable restore
#line 23 "SolneNixMiddleware\Views\Home\Resources\ExpandedResources\PersonResource.cshtml"
    }

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The view activator fills these properties when it creates the page, before ExecuteAsync
        /// runs. The default! starting value only quiets nullable analysis.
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
        /// Typed to PersonDto to match the page model. Both PartialAsync calls go through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.PersonDto> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
