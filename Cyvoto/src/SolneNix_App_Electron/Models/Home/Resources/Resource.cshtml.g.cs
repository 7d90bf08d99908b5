#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    #nullable restore
    #line 1 "Views/_ViewImports.cshtml"
using Cyvoto.Client.App
#nullable disable
    ;
    #line 2 "Views/_ViewImports.cshtml"
using Cyvoto.Client.App.Models.Common
#nullable disable
    ;
#nullable restore
#line 1 "Views/Home/Resources/Resource.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Resource.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Resource : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Common.ResourceDataGridViewModel>
    #nullable disable
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n<div class=\"row results-page\">\r\n    ");
#nullable restore
#line 4 "Views/Home/Resources/Resource.cshtml"
Write(Html.HiddenFor(m => Model.Resource.CacheId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    \r\n    ");
#nullable restore
#line 6 "Views/Home/Resources/Resource.cshtml"
Write(await Html.PartialAsync("~/Views/QueryResource/Index/_ResourceDataGrid.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n\r\n    function getBackButtonVisibility() {\r\n\r\n        if (typeof isBackToQueryButtonVisible === \'function\') { \r\n            return isBackToQueryButtonVisible();\r\n        }\r\n\r\n        return true;\r\n    }\r\n</script>\r\n<style>\r\n    #current-selection-tab.resource-detail {\r\n        max-height: calc(100vh - 154px);\r\n\r\n        overflow: auto;\r\n        -ms-overflow-style: scrollbar;\r\n    }\r\n\r\n    #restuls-partial-action-toolbar {\r\n        margin-top: 20px;\r\n        margin-bottom: 20px;\r\n    }\r\n</style>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Cyvoto.Client.App.Models.Common.ResourceDataGridViewModel> Html { get; private set; }

        public Views_Home_Resources_Resource()
        {
        }
    }
}
#pragma warning restore 1591
