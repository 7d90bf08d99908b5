// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: it renders plain HTML, draws no widgets and writes no client scripts. It holds only
// what the project's views and DataGridColumnHelper call.

using System.Linq.Expressions;
using System.Text.Encodings.Web;
using DevExtreme.AspNet.Mvc.Builders;
using DevExtreme.AspNet.Mvc.Factories;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DevExtreme.AspNet.Mvc;

public static class HtmlHelperExtensions
{
    /// <summary>
    /// The widget builders of a view: <c>Html.DevExtreme().DataGrid&lt;T&gt;()</c>.
    /// </summary>
    public static WidgetFactory DevExtreme(this IHtmlHelper html) => new(html);
}

public static class CollectionFactoryExpressionExtensions
{
    /// <summary>
    /// Adds a column whose cells show the value of the expression for each row; its caption is
    /// the member's [Display(Name)] or, without one, the member name split into words.
    /// </summary>
    public static DataGridColumnBuilder<TRow> AddFor<TRow, TProperty>(this CollectionFactory<DataGridColumnBuilder<TRow>> factory,
        Expression<Func<TRow, TProperty>> expression)
    {
        var value = expression.Compile();
        var column = new DataGridColumnBuilder<TRow>((expression.Body as MemberExpression)?.Member, item => value((TRow)item));
        factory.Items.Add(column);
        return column;
    }
}

/// <summary>
/// A Razor template (<c>@&lt;text&gt;…&lt;/text&gt;</c>), rendered where the widget shows it.
/// </summary>
public sealed class RazorBlock
{
    private readonly Func<object, object> _template;

    public RazorBlock(Func<object, object> template)
    {
        _template = template;
    }

    internal void WriteTo(TextWriter writer, HtmlEncoder encoder, object item)
    {
        var result = _template(item);
        if (result is IHtmlContent content)
        {
            content.WriteTo(writer, encoder);
        }
        else if (result != null)
        {
            encoder.Encode(writer, result.ToString() ?? "");
        }
    }
}

/// <summary>
/// A JavaScript expression evaluated in the browser. Nothing here runs it: an option given as JS
/// is accepted and left out of the HTML.
/// </summary>
public sealed class JS
{
    public JS(string expression)
    {
    }
}

/// <summary>
/// The name of a template the browser fills a widget with. Accepted and left out of the HTML.
/// </summary>
public sealed class TemplateName
{
    public TemplateName(string name)
    {
    }
}

public enum ButtonType
{
    Normal,
    Default
}

public enum ListSelectionMode
{
    Multiple
}

public enum HorizontalAlignment
{
    Center
}

public enum VerticalAlignment
{
    Bottom,
    Center
}

public enum PositionResolveCollision
{
    Fit
}

public enum Toolbar
{
    Bottom
}

public enum ToolbarItemLocation
{
    Center
}
