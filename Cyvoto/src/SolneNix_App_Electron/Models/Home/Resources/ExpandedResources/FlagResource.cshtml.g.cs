#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.ExpandedResources
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/_ViewImports.cshtml"
using Cyvoto.Client.App.Helpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/FlagResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_FlagResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.FlagDto>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
 if (Model != null)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFlag.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFlag.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFlag.Period, "Period"));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 11 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirFlag.Category, "Category"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirFlag.Code, "Code"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirFlag.Subject, "Subject"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirFlag.Encounter, "Encounter"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirFlag.Author, "Author"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirFlag.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirFlag));

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FlagResource.cshtml"
}

#line default
#line hidden
#nullable disable
        }
        #pragma warning restore 1998
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SolneNix.Fhir.Dto.FlagDto> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
