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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/GoalResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_GoalResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.GoalDto>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
 if (Model != null)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirGoal.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirGoal.LifecycleStatus, "Lifecycle Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirGoal.StatusDate, "Status Date"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirGoal.StatusReason, "Status Reason"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
 if (Model.FhirGoal.Start is Hl7.Fhir.Model.Date || Model.FhirGoal.Start is Hl7.Fhir.Model.FhirDateTime)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirGoal.Start, "Start"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
}

#line default
#line hidden
#nullable disable
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 16 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirGoal.AchievementStatus, "Achievement Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirGoal.Priority, "Priority"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirGoal.Description, "Description"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
 if (Model.FhirGoal.Start is Hl7.Fhir.Model.CodeableConcept)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle((Hl7.Fhir.Model.CodeableConcept)Model.FhirGoal.Start, "Start"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
}

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirGoal.Category, "Category"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptList(Model.FhirGoal.OutcomeCode, "Outcome Code"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Annotations(Model.FhirGoal.Note, "Note"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirGoalRenderingHelper.Target(Model.FhirGoal.Target));

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirGoal.Subject, "Subject"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirGoal.ExpressedBy, "Expressed By"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirGoal.Addresses, "Addresses"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Resources(Model.FhirGoal.OutcomeReference, "Outcome Reference"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirGoal.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirGoal));

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/GoalResource.cshtml"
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
        public IHtmlHelper<SolneNix.Fhir.Dto.GoalDto> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
