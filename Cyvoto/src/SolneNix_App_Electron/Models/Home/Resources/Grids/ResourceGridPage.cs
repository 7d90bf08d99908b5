/*
 * Renders a resource list page: the incomplete-resource message partial, then the alerts partial
 * for Model.Messages, then a DevExtreme data grid that each subclass builds in BuildGrid. The base
 * class also supplies two pieces that subclasses combine with their own columns. One is a shared
 * icon cell template. The other is a fixed set of grid options, including focused-row tracking
 * that calls the client-side focusedRow_Change handler.
 */
using System.Threading.Tasks;
using DevExtreme.AspNet.Mvc;
using DevExtreme.AspNet.Mvc.Builders;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Cyvoto.Client.App.Models.Resources;

namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    internal abstract class ResourceGridPage : RazorPage<ResourceViewModel>
    {
        /// <summary>
        /// Client-side cell template: the grid puts each cell's value in place of the &lt;%- value
        /// %&gt; token, so the value becomes an extra CSS class beside grid-warning.
        /// </summary>
        private const string IconCellMarkup =
            "                \r\n                 <div>                    \r\n                        <i class=\"grid-warning <%- value %>\"></i>\r\n                  </div>\r\n            ";

        /// <summary>
        /// Set by Razor's view activation before ExecuteAsync runs; both the partials and BuildGrid
        /// rely on it.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<ResourceViewModel> Html { get; set; }

        /// <summary>
        /// The order of writes fixes the page layout, so the message and alerts always appear above
        /// the grid.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            Write(await Html.PartialAsync("~/Views/Home/Resources/Common/_IncompleteResourceMessage.cshtml", Model));
            WriteLiteral("\r\n");
            Write(await Html.PartialAsync("~/Views/Shared/_Alerts.cshtml", Model.Messages));
            WriteLiteral("\r\n\r\n");
            Write(BuildGrid());
            WriteLiteral("\r\n");
        }

        protected abstract object BuildGrid();

        /// <summary>
        /// The item argument is ignored, so every row gets the same markup. PushWriter sends
        /// WriteLiteral output to the template's writer instead of the page, and PopWriter must
        /// follow so later page output is not captured.
        /// </summary>
        protected RazorBlock IconCellTemplate()
        {
            return new RazorBlock(item => new HelperResult(writer =>
            {
                PushWriter(writer);
                WriteLiteral(IconCellMarkup);
                PopWriter();
                return Task.CompletedTask;
            }));
        }

        /// <summary>
        /// Disabling paging lists all rows at once. focusedRowKey picks which row starts focused,
        /// and changes to the focus go to focusedRow_Change.
        /// </summary>
        protected static DataGridBuilder<T> ApplyGridOptions<T>(DataGridBuilder<T> grid, object focusedRowKey)
        {
            return grid
                .ShowRowLines(true)
                .ShowColumnLines(true)
                .ShowBorders(true)
                .AllowColumnReordering(false)
                .AllowColumnResizing(true)
                .RowAlternationEnabled(true)
                .FocusedRowEnabled(true)
                .OnFocusedRowChanged("focusedRow_Change")
                .Paging(paging => paging.Enabled(false))
                .FocusedRowKey(focusedRowKey);
        }
    }
}
