// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: the server half only. Each widget is written as DevExtreme's wrappers write it, for
// DevExtreme's own client library (devextreme-dist: dx.all.js and dx.aspnet.mvc.js) to draw in
// the browser: an element with the widget's id and a script creating the widget with its options.
// It holds only what the project's views and DataGridColumnHelper call.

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
    /// Adds a column bound to the expression's member path (its dataField); its caption is the
    /// member's [Display(Name)] or, without one, the member name split into words.
    /// </summary>
    public static DataGridColumnBuilder<TRow> AddFor<TRow, TProperty>(this CollectionFactory<DataGridColumnBuilder<TRow>> factory,
        Expression<Func<TRow, TProperty>> expression)
    {
        var path = new List<string>();
        var body = expression.Body as MemberExpression;
        for (var member = body; member != null; member = member.Expression as MemberExpression)
        {
            path.Insert(0, member.Member.Name);
        }
        var column = new DataGridColumnBuilder<TRow>(string.Join(".", path), body?.Member);
        factory.Items.Add(column);
        return column;
    }
}

/// <summary>
/// A Razor template (<c>@&lt;text&gt;…&lt;/text&gt;</c>): a client template, or a handler's
/// script where an event takes it.
/// </summary>
public sealed class RazorBlock
{
    private readonly Func<object, object> _template;

    public RazorBlock(Func<object, object> template)
    {
        _template = template;
    }

    internal string Render()
    {
        var writer = new StringWriter();
        var result = _template(null!);
        if (result is IHtmlContent content)
        {
            content.WriteTo(writer, HtmlEncoder.Default);
        }
        else if (result != null)
        {
            writer.Write(result);
        }
        return writer.ToString();
    }
}

/// <summary>
/// A JavaScript expression, written as it is and evaluated in the browser.
/// </summary>
public sealed class JS
{
    public JS(string expression)
    {
        Expression = expression;
    }

    internal string Expression { get; }
}

/// <summary>
/// The id of a template the page holds (a NamedTemplate).
/// </summary>
public sealed class TemplateName
{
    public TemplateName(string name)
    {
        Name = name;
    }

    internal string Name { get; }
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
