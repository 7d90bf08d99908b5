#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.ExpandedResources
{
    #line hidden
    using System;
    using System.Collections.Generic;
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_ExpandedResources_ExplanationOfBenefitResource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.Fhir.Dto.ExplanationOfBenefitDto>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
 if (Model != null)
{

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <h3>Details</h3>\r\n");
#nullable restore
#line 7 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Id, "Fhir Resource Id"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Status, "Status"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Use, "Use"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.BillablePeriod, "Billable Period"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Created, "Created"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Outcome, "Outcome"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Disposition, "Disposition"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.PreAuthRef, "Pre Auth Ref"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.PreAuthRefPeriod, "Pre Auth Ref Period"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.Precedence, "Precedence"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.ObjectParameter(Model.FhirExplanationOfBenefit.BenefitPeriod, "Benefit Period"));

#line default
#line hidden
#nullable disable
            WriteLiteral("    <br/>\r\n");
#nullable restore
#line 19 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.Type, "Type"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.SubType, "Sub Type"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.Priority, "Priority"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.FundsReserveRequested, "Funds Reserve Requested"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.FundsReserve, "Funds Reserve"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.CodeableConceptSingle(Model.FhirExplanationOfBenefit.FormCode, "FormCode"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Attachments(new List<Hl7.Fhir.Model.Attachment>() { Model.FhirExplanationOfBenefit.Form }, "Form",Model.FhirExplanationOfBenefit.Id ));

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Related(Model.FhirExplanationOfBenefit.Related));

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Payee(Model.FhirExplanationOfBenefit.Payee));

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.CareTeam(Model.FhirExplanationOfBenefit.CareTeam));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.SupportingInfo(Model.FhirExplanationOfBenefit.SupportingInfo));

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Diagnosis(Model.FhirExplanationOfBenefit.Diagnosis));

#line default
#line hidden
#nullable disable
#nullable restore
#line 32 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Procedure(Model.FhirExplanationOfBenefit.Procedure));

#line default
#line hidden
#nullable disable
#nullable restore
#line 33 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Insurance(Model.FhirExplanationOfBenefit.Insurance));

#line default
#line hidden
#nullable disable
#nullable restore
#line 34 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Accident(Model.FhirExplanationOfBenefit.Accident));

#line default
#line hidden
#nullable disable
#nullable restore
#line 35 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Item(Model.FhirExplanationOfBenefit.Item));

#line default
#line hidden
#nullable disable
#nullable restore
#line 36 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.AddItem(Model.FhirExplanationOfBenefit.AddItem));

#line default
#line hidden
#nullable disable
#nullable restore
#line 37 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Adjudication(Model.FhirExplanationOfBenefit.Adjudication));

#line default
#line hidden
#nullable disable
#nullable restore
#line 38 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Total(Model.FhirExplanationOfBenefit.Total));

#line default
#line hidden
#nullable disable
#nullable restore
#line 39 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.Payment(Model.FhirExplanationOfBenefit.Payment));

#line default
#line hidden
#nullable disable
#nullable restore
#line 40 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.ProcessNote(Model.FhirExplanationOfBenefit.ProcessNote));

#line default
#line hidden
#nullable disable
#nullable restore
#line 41 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirExplanationOfBenefitRenderingHelper.BenefitBalance(Model.FhirExplanationOfBenefit.BenefitBalance));

#line default
#line hidden
#nullable disable
#nullable restore
#line 43 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Patient, "Patient"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 44 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Enterer, "Enterer"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 45 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Insurer, "Insurer"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 46 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Provider, "Provider"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 47 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Prescription, "Prescription"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 48 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.OriginalPrescription, "Original Prescription"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 49 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Referral, "Referral"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 50 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Facility, "Facility"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 51 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.Claim, "Claim"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 52 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Resource(Model.FhirExplanationOfBenefit.ClaimResponse, "Claim Response"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 54 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(FhirRenderingHelper.Identifiers(Model.FhirExplanationOfBenefit.Identifier));

#line default
#line hidden
#nullable disable
#nullable restore
#line 55 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_CommonResourceFields.cshtml", Model.FhirExplanationOfBenefit));

#line default
#line hidden
#nullable disable
#nullable restore
#line 56 "/Users/devuser/Documents/_Work/solnenix/Cyvoto.Client.App/Views/Home/Resources/ExpandedResources/ExplanationOfBenefitResource.cshtml"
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
        public IHtmlHelper<SolneNix.Fhir.Dto.ExplanationOfBenefitDto> Html { get; private set; }
        #nullable disable
    }
}
#pragma warning restore 1591
