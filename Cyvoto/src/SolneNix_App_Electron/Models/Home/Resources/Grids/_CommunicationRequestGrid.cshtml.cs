/*
 * Renders the communication-request list of a resource view. It writes the incomplete-resource
 * partial first, then the alerts partial fed by Model.Messages, then a DevExtreme grid over the
 * CommunicationRequestDto rows in Model.Resources. All output flows through ExecuteAsync in that
 * order; the icon column alone pushes a separate writer while its template markup is recorded.
 * Payload is both wrapped and shown as raw markup, alongside the raw Category, Medium and
 * SubjectStr columns. The focused row is keyed on ID, and focus changes are reported to the client
 * function focusedRow_Change.
 */
#pragma warning disable 1591

namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Cyvoto.Client.App.Helpers.DataGrid;
#nullable restore
#line 1 "/Views/_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "/Views/_ViewImports.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Views/_ViewImports.cshtml"
using System.Text.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "/Views/_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Views/_ViewImports.cshtml"
using DevExtreme.AspNet.Mvc.Factories;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "/Views/_ViewImports.cshtml"
using ElectronNET.API;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "/Views/_ViewImports.cshtml"
using ElectronNET.API.Entities;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "/Views/_ViewImports.cshtml"
using Cyvoto.Client.App;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "/Views/_ViewImports.cshtml"
using Cyvoto.Client.App.Models;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Pairs the class with its view path through the Identifier entry; CreateNewOnMetadataUpdate
    /// makes hot reload swap in a new type on edits.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Home/Resources/Grids/_CommunicationRequestGrid.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Home_Resources_Grids__CommunicationRequestGrid : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Cyvoto.Client.App.Models.Resources.ResourceViewModel>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Sequence: notice partial, alerts partial, then the grid, each awaited or written before
        /// the next, so they stack in that order on the page.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line (1,3)-(1,38) 2 "/Views/Home/Resources/Grids/_CommunicationRequestGrid.cshtml"
// Receives Model itself; the following alerts partial receives just Model.Messages.
Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line (2,3)-(4,4) 2 "/Views/Home/Resources/Grids/_CommunicationRequestGrid.cshtml"
Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line (4,6)-(93,3) 2 "/Views/Home/Resources/Grids/_CommunicationRequestGrid.cshtml"
// The cast routes Model.Resources to the DataSource overload for an untyped sequence with a key,
// and "ID" must match a CommunicationRequestDto property. Model.SelectedResource?.Key then chooses
// the starting row: a Key equal to a row's ID focuses it, and if either SelectedResource or its
// Key is null the key passed on is the empty string.
Write(Html.DevExtreme().DataGrid<SolneNix.Fhir.Dto.CommunicationRequestDto>()
    .IDUsingResourceViewModel(Model)
    .DataSource((System.Collections.IEnumerable)Model.Resources, "ID")
    .Columns(columns => {
        // Icon has no caption, a 40-pixel width, and no filtering or sorting. Its cell holds an i
        // element whose class is grid-warning plus the Icon value the client inserts at <%- value
        // %>, so an Icon of "alert" yields class="grid-warning alert".
        columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(new RazorBlock((object item) => new global::Microsoft.AspNetCore.Mvc.Razor.HelperResult(async (global::System.IO.TextWriter templateWriter) => {
                // Pushing templateWriter makes the literal below part of the template, not the
                // page; the PopWriter after it must stay paired with this call.
                PushWriter(templateWriter);
                WriteLiteral("                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ");
                PopWriter();
            })));
        // Hidden column; focus matching relies on the "ID" key given to DataSource.
        columns.AddFor(m => m.ID).Visible(false);
        columns.AddFor(m => m.Status).Width(100);
        columns.AddFor(m => m.Category).EncodeHtml(false);
        columns.AddFor(m => m.Medium).EncodeHtml(false);
        // Payload is written as markup rather than escaped text and gets WrappedColumnClass, so
        // long content is laid out by that class.
        columns.AddFor(m => m.Payload).EncodeHtml(false).CssClass("WrappedColumnClass");
        columns.AddFor(m => m.SubjectStr).Width(100).EncodeHtml(false);
        // The final column at 150 pixels; column order is fixed by this list because users cannot
        // reorder columns.
        columns.AddFor(m => m.LastUpdatedStr).Width(150);
    })
    .ShowRowLines(true)
    .ShowColumnLines(true)
    .ShowBorders(true)
    .AllowColumnReordering(false)
    .AllowColumnResizing(true)
    .RowAlternationEnabled(true)
    .FocusedRowEnabled(true)
    .OnFocusedRowChanged("focusedRow_Change")
    .Paging(paging => {
        // With paging disabled, every request in Model.Resources renders at once, so the focused
        // row is always among the shown rows.
        paging.Enabled(false);
    })
    .FocusedRowKey(Model.SelectedResource?.Key ?? "")
);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// Set from the request's services via RazorInject before rendering starts; the private
        /// setter blocks reassignment from page code.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html.DevExtreme() and both partial calls in ExecuteAsync go through this helper, typed
        /// to ResourceViewModel.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Cyvoto.Client.App.Models.Resources.ResourceViewModel> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
