// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: it renders plain HTML, draws no widgets and writes no client scripts. It holds only
// what the project's views and DataGridColumnHelper call.

using System.Text.Encodings.Web;
using DevExtreme.AspNet.Mvc.Builders;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DevExtreme.AspNet.Mvc.Factories;

public sealed class WidgetFactory
{
    private readonly IHtmlHelper _html;

    internal WidgetFactory(IHtmlHelper html)
    {
        _html = html;
    }

    public ButtonBuilder Button() => new();

    public DataGridBuilder<T> DataGrid<T>() => new();

    public DropDownBoxBuilder DropDownBox() => new();

    public ListBuilder List() => new();

    public PopupBuilder Popup() => new(this);

    public TabPanelBuilder TabPanel() => new();

    public TextAreaBuilder TextArea() => new();

    public TextBoxBuilder TextBox() => new();

    /// <summary>
    /// Wraps what the view writes until the returned object is disposed in a
    /// <c>&lt;div id="name"&gt;</c>, the section a widget takes its content from by that name.
    /// </summary>
    public IDisposable NamedTemplate(string name)
    {
        var writer = _html.ViewContext.Writer;
        writer.Write("<div id=\"");
        HtmlEncoder.Default.Encode(writer, name);
        writer.Write("\">");
        return new TemplateEnd(writer);
    }

    private sealed class TemplateEnd(TextWriter writer) : IDisposable
    {
        public void Dispose() => writer.Write("</div>");
    }
}

/// <summary>
/// The items of a widget's collection option (columns, tabs, toolbar items), in the order added.
/// </summary>
public sealed class CollectionFactory<TItemBuilder>
{
    private readonly Func<TItemBuilder> _create;

    internal CollectionFactory(Func<TItemBuilder> create)
    {
        _create = create;
    }

    internal List<TItemBuilder> Items { get; } = new();

    public TItemBuilder Add()
    {
        var item = _create();
        Items.Add(item);
        return item;
    }
}
