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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_FamilyMemberHistoryResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.FamilyMemberHistoryDto>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
 if (Model != null)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Date, "Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Name, "Name"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Born, "Born"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Age, "Age"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.EstimatedAge, "Estimated Age"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.Deceased, "Deceased"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.InstantiatesUri, "Instantiates Uri"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirFamilyMemberHistory.InstantiatesCanonical, "Instantiates Canonical"));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 18 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirFamilyMemberHistory.DataAbsentReason, "Data Absent Reason"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirFamilyMemberHistory.Relationship, "Relationship"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirFamilyMemberHistory.Sex, "Sex"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.Annotations(Model.FhirFamilyMemberHistory.Note, "Note"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirFamilyMemberHistoryRenderingHelper.Conditions(Model.FhirFamilyMemberHistory.Condition));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirFamilyMemberHistory.Patient, "Patient"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirFamilyMemberHistory.ReasonCode, "Reason Code"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirFamilyMemberHistory.ReasonReference, "Reason Reference"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirFamilyMemberHistory.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirFamilyMemberHistory));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/FamilyMemberHistoryResource.cshtml"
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
        public IHtmlHelper<SolneNix.Fhir.Dto.FamilyMemberHistoryDto> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
