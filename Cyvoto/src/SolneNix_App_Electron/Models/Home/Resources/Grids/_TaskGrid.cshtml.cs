/*
 * Shows the task list: the incomplete-resource notice built from the model, the alerts from
 * Model.Messages, and a DevExtreme data grid whose rows are the TaskDto items in Model.Resources.
 * Row identity is the Key property, and the selected resource's key decides which row is focused
 * at load. Focus changes are reported to the browser function focusedRow_Change.
 */
namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::DevExtreme.AspNet.Mvc;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_TaskGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__TaskGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Resources.ResourceViewModel>
    {
        #line hidden
        /// <summary>
        /// The view engine fills in every injected property before ExecuteAsync starts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Cyvoto.Client.App.Models.Resources.ResourceViewModel> Html { get; private set; } = default!;
        #nullable restore
        /// <summary>
        /// Writes the notice, the alerts and the grid one after another, awaiting each partial so
        /// the output order is kept.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/Views/Home/Resources/Grids/_TaskGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 9 "/Views/Home/Resources/Grids/_TaskGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 14 "/Views/Home/Resources/Grids/_TaskGrid.cshtml"
// The grid builder goes through DataGridColumnHelper.IDUsingResourceViewModel along with the
// model, and the configuration continues on the object it returns. The "Key" field declared here
// is what FocusedRowKey compares SelectedResource.Key with. A null selection becomes an empty
// string through the ??.
Write(Cyvoto.Client.App.Helpers.DataGrid.DataGridColumnHelper.IDUsingResourceViewModel<SolneNix.Fhir.Dto.TaskDto>((Html.DevExtreme().DataGrid<SolneNix.Fhir.Dto.TaskDto>())
            , Model)
            .DataSource(Model.Resources, new[] { "Key" })
            .Columns(columns =>
            {
                // The icon column is 40 pixels wide with an empty caption. It has no sorting or
                // filtering, and its cells come from the template below.
                columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(new DevExtreme.AspNet.Mvc.RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (writer) =>
                {
                    // PushWriter points writes at the template's writer so the markup is captured
                    // for the cell. PopWriter then hands output back to the page.
                    PushWriter(writer);
                    // The value placeholder is evaluated by DevExtreme in the browser. It inserts
                    // the cell's Icon value as a CSS class alongside grid-warning.
                    WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
                    PopWriter();
                })));
                columns.AddFor(m => m.ID).Visible(false);                                
                columns.AddFor(m => m.Status).Width(100);
                columns.AddFor(m => m.Intent).Width(100);
                // Code, EncounterStr, OwnerStr and RequesterStr have encoding turned off, so HTML
                // in their values is rendered instead of shown as text.
                columns.AddFor(m => m.Code).EncodeHtml(false);                  
                columns.AddFor(m => m.EncounterStr).Width(100).EncodeHtml(false);  
                columns.AddFor(m => m.OwnerStr).Width(100).EncodeHtml(false);  
                columns.AddFor(m => m.RequesterStr).Width(100).EncodeHtml(false);  
                // The set widths sum to 690 pixels: 40 + 100 + 100 + 100 + 100 + 100 + 150. Code,
                // which has no width, receives the rest of the grid's width.
                columns.AddFor(m => m.LastUpdatedStr).Width(150);

            }
            )
            .ShowRowLines(true)
            .ShowColumnLines(true)
            .ShowBorders(true)
            .AllowColumnReordering(false)
            .AllowColumnResizing(true)
            .RowAlternationEnabled(true)
            .FocusedRowEnabled(true)
            .OnFocusedRowChanged("focusedRow_Change")
            .Paging(paging => {
                // No paging, so every resource in the model is listed together.
                paging.Enabled(false);
            })
            .FocusedRowKey(Model.SelectedResource?.Key ?? "")
);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
