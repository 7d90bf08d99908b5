/*
 * Renders the research element definition list: a message partial given the whole view model, an
 * alerts partial given Model.Messages, then a DevExtreme data grid over Model.Resources. Rows are
 * keyed on Key, and the Key of Model.SelectedResource picks the row that starts focused. Focus
 * changes are reported to a browser function named focusedRow_Change, which must exist under that
 * name on the page. Output order follows the call order in ExecuteAsync.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
using SolneNix.Fhir.Dto;

#line default
#line hidden
#nullable disable
#nullable restore
using Cyvoto.Client.App.Helpers.DataGrid;

#line default
#line hidden
#nullable disable
    using DevExtreme.AspNet.Mvc;
    
using Cyvoto.Client.App.Models.Resources;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The Identifier path, not the namespace, is the name the view engine uses to find this page.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_ResearchElementDefinitionGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__ResearchElementDefinitionGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ResourceViewModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            
            #nullable restore
// Awaited, so this partial's markup is fully written before the alerts start.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            
            #nullable restore
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
            
            #nullable restore
// The grid reads Model.Resources with Key as the key field, which FocusedRowKey must match. Paging
// is off, so every resource is shown at once. With nothing selected, the focused key falls back to
// an empty string.
Write(Html.DevExtreme().DataGrid<ResearchElementDefinitionDto>().IDUsingResourceViewModel(Model).DataSource(Model.Resources, new []{"Key"}).Columns(columns =>
{
    // Icon column, 40 pixels wide with no caption, filtering or sorting. Its cell template adds
    // the cell value to the class list beside grid-warning.
    columns.AddFor(m => m.Icon).Width(40)
        .Caption("")
        .AllowFiltering(false)
        .AllowSorting(false)
        .CellTemplate(new RazorBlock(item => new HelperResult(async writer =>
        {
            PushWriter(writer);
            // The <%- value %> marker is sent as plain text for the grid to fill in the browser;
            // it is not evaluated here.
            WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
            // Pops back to the page writer set aside by PushWriter; without it, later output would
            // land inside the template.
            PopWriter();
        })));
    columns.AddFor(m => m.ID).Visible(false);
    columns.AddFor(m => m.Status);
    columns.AddFor(m => m.Version);
    columns.AddFor(m => m.Name);
    columns.AddFor(m => m.Title);
    columns.AddFor(m => m.Publisher);
    columns.AddFor(m => m.LastUpdatedStr).Width(150);
}).ShowRowLines(true)
.ShowColumnLines(true)
.ShowBorders(true)
.AllowColumnReordering(false)
.AllowColumnResizing(true)
.RowAlternationEnabled(true)
.FocusedRowEnabled(true)
.OnFocusedRowChanged("focusedRow_Change")
.Paging(paging => paging.Enabled(false))
.FocusedRowKey(Model.SelectedResource?.Key ?? ""));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Assigned by property injection before ExecuteAsync runs; the private setter leaves
        /// assignment to the framework.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<ResourceViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
