/*
 * Renders the supply-delivery list in three parts: the incomplete-resource notice for the whole
 * model, then the alerts from Model.Messages, then a DevExtreme data grid over Model.Resources as
 * SupplyDeliveryDto rows. Each row is identified by its Key, and the key of Model.SelectedResource
 * picks the row that starts focused. Moving focus in the browser calls the page function
 * focusedRow_Change.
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

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_SupplyDeliveryGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__SupplyDeliveryGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Resources.ResourceViewModel>
    {
        #line hidden
        /// <summary>
        /// The view engine sets each injected property before ExecuteAsync runs.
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
        /// Each partial is awaited before the next write, so the notice, the alerts and the grid
        /// come out in that order.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/Views/Home/Resources/Grids/_SupplyDeliveryGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 9 "/Views/Home/Resources/Grids/_SupplyDeliveryGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 14 "/Views/Home/Resources/Grids/_SupplyDeliveryGrid.cshtml"
// The grid builder and the model pass through DataGridColumnHelper.IDUsingResourceViewModel, and
// the settings below are chained on what it returns. The "Key" field named here must match
// SelectedResource.Key for the focused row to be found. With no selection, the ?? passes an empty
// string rather than dereferencing null.
Write(Cyvoto.Client.App.Helpers.DataGrid.DataGridColumnHelper.IDUsingResourceViewModel<SolneNix.Fhir.Dto.SupplyDeliveryDto>((Html.DevExtreme().DataGrid<SolneNix.Fhir.Dto.SupplyDeliveryDto>())
            , Model)
            .DataSource(Model.Resources, new[] { "Key" })
            .Columns(columns =>
            {
                // The icon column is 40 pixels wide, has no caption, allows no filtering or
                // sorting, and is drawn by the template below instead of as text.
                columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(new DevExtreme.AspNet.Mvc.RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (writer) =>
                {
                    // PushWriter sends output to the template's writer, so the markup goes into
                    // the cell template and not into the page. PopWriter must follow to restore
                    // the page writer.
                    PushWriter(writer);
                    // DevExtreme fills the value placeholder in the browser with the cell's Icon
                    // value, which then becomes a CSS class beside grid-warning.
                    WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
                    PopWriter();
                })));
                columns.AddFor(m => m.ID).Visible(false);                                
                columns.AddFor(m => m.Status).Width(100);
                // This column and the next three turn off encoding, so any HTML in Type,
                // SuppliedItem, SupplierStr or ReceiverStr renders as markup.
                columns.AddFor(m => m.Type).EncodeHtml(false);
                columns.AddFor(m => m.SuppliedItem).EncodeHtml(false);  
                columns.AddFor(m => m.SupplierStr).Width(100).EncodeHtml(false);  
                columns.AddFor(m => m.ReceiverStr).Width(100).EncodeHtml(false);  
                // The fixed widths add up to 490 pixels: 40 + 100 + 100 + 100 + 150. Type and
                // SuppliedItem share whatever width is left.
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
                // With paging off, every entry in Model.Resources appears in one list.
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
