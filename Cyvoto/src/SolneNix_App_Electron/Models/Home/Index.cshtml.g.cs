#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home
{
    #line default
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using DevExtreme.AspNet.Mvc;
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
#line 1 "Views/Home/Index.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Index.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SolneNix.App.Electron.Models.IndexViewModel>
    #nullable disable
    {
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.PartialTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "Views/Home/Index.cshtml"
Write(Html.HiddenFor(m => Model.CacheId));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n<div id=\"server-list\">\r\n    <div id=\"vmMessagesWrapper\">\r\n");
#nullable restore
#line 7 "Views/Home/Index.cshtml"
          
            if (Model.Messages != null && Model.Messages.Count > 0)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                ");
#nullable restore
#line 9 "Views/Home/Index.cshtml"
           Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 10 "Views/Home/Index.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("    </div>\r\n   \r\n    ");
#nullable restore
#line 13 "Views/Home/Index.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Index/_serverList.cshtml", Model.ServerList));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n\r\n\r\n<div class=\"page-header\">    \r\n    ");
#nullable restore
#line 18 "Views/Home/Index.cshtml"
Write(Html.DevExtreme().Button()
            .Icon("fa fa-plus")
            .Text("Add New Server")
            .OnClick("addNewServer")
            .Hint("Connect to new server")
            .Type(DevExtreme.AspNet.Mvc.ButtonType.Normal));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    ");
#nullable restore
#line 24 "Views/Home/Index.cshtml"
Write(Html.DevExtreme().Button()
            .Icon("fa fa-tags")
            .Text("Manage Server Groups")
            .OnClick("navigateToServerGroupsManagement")
            .Hint("ManageGroups")
            .Type(DevExtreme.AspNet.Mvc.ButtonType.Normal)
            .ElementAttr("class", "navigation-button"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n\r\n    ");
#nullable restore
#line 32 "Views/Home/Index.cshtml"
Write(Html.DevExtreme().Popup().ID("server-details").Width(600).Height(670).Container(".dx-viewport").ShowTitle(true).Title("Server Details")
        .DragEnabled(false).ShowCloseButton(true)
        .Position(positionConfig => positionConfig.At(HorizontalAlignment.Center, VerticalAlignment.Bottom).My(HorizontalAlignment.Center, VerticalAlignment.Center).Collision(PositionResolveCollision.Fit, PositionResolveCollision.Fit))
    .ToolbarItems(barItems =>
    {
        barItems.Add().Toolbar(Toolbar.Bottom).Location(ToolbarItemLocation.Center)
        .Widget(widget => widget
            .Button()
                .Icon("fa fa-floppy-o")
                .Text("Save")
                .Type(DevExtreme.AspNet.Mvc.ButtonType.Normal)
                .OnClick("updateServer")
                .UseSubmitBehavior(true));

        barItems.Add().Toolbar(Toolbar.Bottom).Location(ToolbarItemLocation.Center)
        .Widget(widget => widget
            .Button()
                .Icon("dx fa fa-trash-o")
                .Text("Delete Server")
                .Type(DevExtreme.AspNet.Mvc.ButtonType.Default)
                .OnClick("deleteServer")
                .ID("delete-server-button")
            );
    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n\r\n");
#nullable restore
#line 68 "Views/Home/Index.cshtml"
     foreach (var serverConfiguration in Model.ServerList.Servers)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("partial", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "a47b9b1154755eda1400062e79ae25f4fdb3926f6e7e928ababaf1655bef05788332", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.PartialTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Name = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Model = 
#nullable restore
#line 70 "Views/Home/Index.cshtml"
                                                               serverConfiguration

#line default
#line hidden
#nullable disable
            ;
            __tagHelperExecutionContext.AddTagHelperAttribute("model", __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Model, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");
#nullable restore
#line 71 "Views/Home/Index.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("partial", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "a47b9b1154755eda1400062e79ae25f4fdb3926f6e7e928ababaf1655bef057810165", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.PartialTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Name = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Model = 
#nullable restore
#line 73 "Views/Home/Index.cshtml"
                                          Model.NewServer

#line default
#line hidden
#nullable disable
            ;
            __tagHelperExecutionContext.AddTagHelperAttribute("model", __Microsoft_AspNetCore_Mvc_TagHelpers_PartialTagHelper.Model, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.SingleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n\r\n<script>\r\n    let activeTab = ");
#nullable restore
#line 78 "Views/Home/Index.cshtml"
               Write(Html.Raw(Json.Serialize(Model.ServerList.ActiveTab)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    let allCategories = ");
#nullable restore
#line 79 "Views/Home/Index.cshtml"
                   Write(Html.Raw(Json.Serialize(Model.AllCategories)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n    const isVersionExpiredRedirect = ");
#nullable restore
#line 80 "Views/Home/Index.cshtml"
                                Write(Html.Raw(Json.Serialize(Model.IsVersionExpiredRedirect)));

#line default
#line hidden
#nullable disable
            WriteLiteral(";\r\n\r\n    function editServer(data) {\r\n        var serverId = $(data.element).closest(\".dx-field\").attr(\'data-server-id\');\r\n        var id = \"#server-details-template-\" + serverId;\r\n\r\n        var btn = $(\"#delete-server-button\");\r\n        btn.show();\r\n\r\n        const popup = $(\"#server-details\").dxPopup(\"instance\");                   \r\n        popup.option({\r\n            \"position\": \"center\",\r\n            \"contentTemplate\": $(id),\r\n            \"container\": \"#server-details\"\r\n        });\r\n\r\n        popup.show();\r\n    }\r\n\r\n    function connectToServer(data){                 \r\n        var id = $(data.element).closest(\".dx-field\").attr(\'data-server-id\');              \r\n                        \r\n        // Call backend to set active server\r\n        $.ajax({\r\n            type: \"POST\",\r\n            url: \'/Home/ConnectToServer\',\r\n            data: ({ id: id }),\r\n            dataType: \"html\",\r\n            beforeSend: onBegin,     \r\n            complete: onComplete,\r\n            success: function (data) {     \r\n        ");
                WriteLiteral(@"        location.href = ""/"";
            },
            error: function (data) {
                $('#loadPanel').hide();
                DevExpress.ui.notify(data.responseText, ""error"", 20000);
            }
        });
    }

    function onBegin() {
        new DevExpress.ui.dxLoadPanel(document.getElementById(""loadPanel""), {
            ""visible"": true,
            ""message"": ""Connecting""
        });
    }

    function onComplete() {
        let element = document.getElementById(""loadPanel"");
        let instance = DevExpress.ui.dxLoadPanel.getInstance(element);
        instance.option('visible', false);
    }

    function updateServer(data) {
        let element = document.getElementById(""server-details-tabs"");
        let serverId = element.getAttribute(""data-popup-server-id"");
        let formElement = document.getElementById(""form-"" + serverId);
        
        var formData = $(formElement).serialize();
        var jsonData = JSON.stringify(formData);


        $.ajax(");
                WriteLiteral(@"{
            type: ""POST"",
            url: ""/Home/UpdateServer"",
            data: jsonData,
            error: function (data) {                                
                DevExpress.ui.notify(data.responseText, ""warning"");
            },
            success: function (data) {                
                const popup = $(""#server-details"").dxPopup(""instance"");
                popup.hide();

                let succesMessage = `Server has been ${serverId == ""new"" ? ""added"" : ""updated""} successfuly.`
                DevExpress.ui.notify(succesMessage, ""success"");
                setTimeout(() => {
                    location.href = ""/""
                }, 500);               
            }
        });
    }

    function addNewServer(data) {
        var id = ""#server-details-template-new"";


        const popup = $(""#server-details"").dxPopup(""instance"");
        popup.option({
            ""position"": ""center"",
            ""contentTemplate"": $(id),
            ""container"": ");
                WriteLiteral(@"""#server-details""
        });

        popup.show();

        var btn = $(""#delete-server-button"");
        btn.hide(0);

        selectedCurrentCategoryForNew();          
    }

    function selectedCurrentCategoryForNew() {
        var groupDropdownId = ""groupDropDown-new"";
        groupDropdownElement = document.getElementById(groupDropdownId);

        var groupDropDownInstance = DevExpress.ui.dxDropDownBox.getInstance(groupDropdownElement)
        var groupDropDownSource = groupDropDownInstance.getDataSource();

        for (category of allCategories) {
            
            groupDropDownSource.store().update(category.id, { Item2: category.id.toUpperCase() == activeTab.toUpperCase() })
                .done(function (dataObj, key) {
                    groupDropDownSource.reload();
                })
                .fail(function (error) {
                    /* ... */
                });
        }

        groupDropDownInstance.option(""value"", [activeTab]);             ");
                WriteLiteral(@"
    }
    

    function deleteServer(data) {
        let element = document.getElementById(""server-details-tabs"");
        let serverId = element.getAttribute(""data-popup-server-id"");

        var result = DevExpress.ui.dialog.confirm(""<i>Are you sure you want to delete this server?</i>"", ""Confirm delete"");

        result.done(function (dialogResult) {
            if (dialogResult == true) {
                $.ajax({
                    type: ""DELETE"",
                    url: '/Home/DeleteServer',
                    data: ({ id: serverId }),
                    dataType: ""html"",
                    beforeSend: onBegin,
                    complete: onComplete,
                    success: function (data) {
                        location.href = ""/"";
                    },
                    error: function (data) {
                        $('#loadPanel').hide();
                        DevExpress.ui.notify(""Unable to delete server"", ""warning"");
                    }
           ");
                WriteLiteral(@"     });
            }
        });
    }


    function navigateToServerGroupsManagement() {
        var url = '/ServerCategory/Index/';
        window.location.href = url;
    }

    function handleTabTitleClicked(data) {
        $.ajax({
            type: ""POST"",
            url: ""/Home/SetActiveTab"",
            data: { ""activeTabId"": data.itemData.Category.Id },
            error: function (data) {
                DevExpress.ui.notify(data.responseText, ""warning"");
            },
        });

        activeTab = data.itemData.Category.Id;
    }

    $(document).keypress(""f"", function (event) {
        if (event.ctrlKey)
            alert(""Find key."");
    });

    $(document).ready(function () {
        if (isVersionExpiredRedirect) { 
            infoButton_click();
        }
    });
</script>

<style>   
    .currently-not-active-server-row{
        display: none;        
    }

    .server-active-image {
        margin-right: 20px;
        color: #FFD700;
   ");
                WriteLiteral(@" }

    .currently-active-server {
        display:none;        
    }

    .not-currently-active-server{
        display: inline-block;
    }

    .servers {
        text-align: left;
    }

    .server-name{
        font-weight:600;
        font-size: 18px;
    }

    .list-container{
        margin-left: 100px;
        width: 80%
    }

    .row-buttons {
        justify-content: center;    
        margin-top:30px;        
        margin-left: 30px;
    }

    .home-container {
        display: flex;
        justify-content: center;
        font-size: 20px;
        width:80%;
        margin:50px;
    }

    .home-results {
        text-align: center;
        width:80%;
        margin-top:50px;
    }

    .server-details {
        float: left;
    }

    .server-active {
        float: left;
        font-size: 2em;
    }    

    .server-actions {
        float: right;
        padding-top: 13px;
    }

    .server-actions > div {
        display: i");
                WriteLiteral(@"nline-block;
    }

    #icon-back, #icon-disabled-back {
        margin-left: 4px;
    }

    .dx-viewport:not(.dx-theme-ios7) .dx-fieldset {
        width: 520px;
        margin: 30px auto;
    }

        .dx-viewport:not(.dx-theme-ios7) .dx-fieldset:first-of-type {
            margin-top: 120px;
        }

    .dx-viewport:not(.dx-theme-ios7) .dx-fieldset-header {
        font-size: 16px;
    }

    .dx-viewport:not(.dx-theme-ios7) .dx-field {
        display: inline-block;
        margin-right: 20px;
    }

    .dx-viewport:not(.dx-theme-ios7) .dx-field-value:not(.dx-widget) > .dx-button {
        float: none;
    }

    .dx-viewport:not(.dx-theme-ios7) .dx-field-value:not(.dx-switch):not(.dx-checkbox):not(.dx-button),
    .dx-viewport:not(.dx-theme-ios7) .dx-field-label {
        float: none;
        width: 100%;
    }

    .dx-viewport:not(.dx-theme-ios7) .dx-field-label {
        padding-left: 0;
    }

    .send .dx-button-content .dx-icon {
        font-size: 1");
                WriteLiteral(@"8px;
    }

    .fields-container {
        display: flex;
        align-items: baseline;
    }

    .dx-field-value {
        display: flex;
    }

    .options {
        padding: 20px;        
        bottom: 0;
        right: 0;
        width: 100%;
        top: 0;   
        background-color: #fff;
    }

    .option {
        margin-top: 10px;
        width: 100%;
        text-align: left;
    }

    .header-options {
        /*padding: 10px;        */
        bottom: 0;
        right: 0;
        width: 100%;
        top: 0;
        background-color: #fff;
    }

    .header-option {
        margin-top: 5px;
        width: 100%;
        text-align: left;
    }

    .caption {
        font-size: 18px;
        font-weight: 500;        
    }

    .float-child {
        width: 50%;
        float: left;
        padding: 5px 20px 10px 20px;
    }

    .float-child-inner-1 {
        width: 50%;
        float: left;
        padding-right: 10px;
    }

 ");
                WriteLiteral(@"   .float-child-inner-2 {
        width: 50%;
        float: left;
        padding-left: 10px;
    }

    .dx-list-item-selected{
        color: initial;
        font-weight: initial;
    }
    
    .dx-list-item-content{
        padding-left: 28px!important;
    }

    #server-list .dx-tabpanel-container .dx-multiview-item-container .dx-list-item:first-of-type{
        padding-top: 10px;
    }
</style>");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<SolneNix.App.Electron.Models.IndexViewModel> Html { get; private set; }
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();

        public Views_Home_Index()
        {
        }
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "~/Views/Home/Index/_serverPopup.cshtml", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
