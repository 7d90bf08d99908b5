/*
 * Builds the supply-request list: the incomplete-resource notice, then the alerts taken from
 * Model.Messages, then a DevExtreme data grid of SupplyRequestDto rows drawn from Model.Resources.
 * Rows are keyed by Key, and the key of Model.SelectedResource selects the focused row when the
 * grid loads. A change of focus calls the browser function focusedRow_Change.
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

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_SupplyRequestGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__SupplyRequestGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Resources.ResourceViewModel>
    {
        #line hidden
        /// <summary>
        /// These injected helpers are assigned by the view engine before ExecuteAsync is called.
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
        /// The awaits keep the writes strictly sequential, so the notice is followed by the alerts
        /// and then the grid.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/Views/Home/Resources/Grids/_SupplyRequestGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 9 "/Views/Home/Resources/Grids/_SupplyRequestGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 14 "/Views/Home/Resources/Grids/_SupplyRequestGrid.cshtml"
// DataGridColumnHelper.IDUsingResourceViewModel receives the new grid builder together with the
// model, and the rest of the setup chains onto its result. Key is the row key, and
// SelectedResource.Key is matched against it further down. If nothing is selected, an empty string
// is passed in place of null.
Write(Cyvoto.Client.App.Helpers.DataGrid.DataGridColumnHelper.IDUsingResourceViewModel<SolneNix.Fhir.Dto.SupplyRequestDto>((Html.DevExtreme().DataGrid<SolneNix.Fhir.Dto.SupplyRequestDto>())
            , Model)
            .DataSource(Model.Resources, new[] { "Key" })
            .Columns(columns =>
            {
                // The icon column is a 40-pixel column with a blank caption. It cannot be sorted
                // or filtered, and it renders through the template below.
                columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(new DevExtreme.AspNet.Mvc.RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (writer) =>
                {
                    // Between PushWriter and PopWriter, output goes to the template's writer
                    // instead of the page, and the two calls must stay paired.
                    PushWriter(writer);
                    // The value placeholder stays unevaluated on the server. In the browser,
                    // DevExtreme replaces it with the Icon value, which ends up as a CSS class
                    // next to grid-warning.
                    WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
                    PopWriter();
                })));
                columns.AddFor(m => m.ID).Visible(false);                                
                columns.AddFor(m => m.Status).Width(100);
                columns.AddFor(m => m.Priority).Width(100);
                // Category, RequesterStr and SupplierStr skip HTML encoding, so markup in them is
                // rendered. Status, Priority and Quantity keep the default encoding.
                columns.AddFor(m => m.Category).EncodeHtml(false);  
                // The fixed widths total 670 pixels: 40 + 100 + 100 + 80 + 100 + 100 + 150.
                // Category, the only visible column without a width, takes the remaining space.
                columns.AddFor(m => m.Quantity).Width(80);  
                columns.AddFor(m => m.RequesterStr).Width(100).EncodeHtml(false);  
                columns.AddFor(m => m.SupplierStr).Width(100).EncodeHtml(false);  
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
                // Disabling paging puts all of Model.Resources on a single page.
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
