/*
 * Displays the terminology-capabilities list: the incomplete-resource notice from the model, the
 * alerts in Model.Messages, and a DevExtreme data grid of TerminologyCapabilitiesDto rows from
 * Model.Resources. Key identifies each row, and Model.SelectedResource's key sets the focused row
 * on load. The browser function focusedRow_Change runs when focus moves.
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

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_TerminologyCapabilitiesGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__TerminologyCapabilitiesGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Resources.ResourceViewModel>
    {
        #line hidden
        /// <summary>
        /// The view engine sets each injected helper before ExecuteAsync runs.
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
        /// Output is produced in a fixed sequence, notice, then alerts, then grid, because each
        /// partial is awaited before the next write.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/Views/Home/Resources/Grids/_TerminologyCapabilitiesGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 9 "/Views/Home/Resources/Grids/_TerminologyCapabilitiesGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 14 "/Views/Home/Resources/Grids/_TerminologyCapabilitiesGrid.cshtml"
// The builder is handed with the model to DataGridColumnHelper.IDUsingResourceViewModel, and the
// chained settings apply to its result. The "Key" field must line up with SelectedResource.Key for
// focusing to work. When SelectedResource is null, an empty string is passed instead.
Write(Cyvoto.Client.App.Helpers.DataGrid.DataGridColumnHelper.IDUsingResourceViewModel<SolneNix.Fhir.Dto.TerminologyCapabilitiesDto>((Html.DevExtreme().DataGrid<SolneNix.Fhir.Dto.TerminologyCapabilitiesDto>())
            , Model)
            .DataSource(Model.Resources, new[] { "Key" })
            .Columns(columns =>
            {
                // The icon column is 40 pixels, uncaptioned, and cannot be filtered or sorted. It
                // is drawn with the template below rather than as plain text.
                columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(new DevExtreme.AspNet.Mvc.RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (writer) =>
                {
                    // PushWriter captures the following markup into the template's writer instead
                    // of the page, and PopWriter switches output back.
                    PushWriter(writer);
                    // DevExtreme substitutes the value placeholder in the browser, so the cell's
                    // Icon value becomes a CSS class beside grid-warning.
                    WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
                    PopWriter();
                })));
                columns.AddFor(m => m.ID).Visible(false);                                
                // These five columns set neither a width nor EncodeHtml(false), so they keep the
                // grid's default encoding and divide the free width between them.
                columns.AddFor(m => m.Status);
                columns.AddFor(m => m.Version);
                columns.AddFor(m => m.Name);
                columns.AddFor(m => m.Title);
                columns.AddFor(m => m.Publisher);
                // The fixed widths come to 190 pixels: 40 for the icon and 150 here. Status,
                // Version, Name, Title and Publisher share the remainder.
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
                // Paging is off, so all entries in Model.Resources show in a single list.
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
