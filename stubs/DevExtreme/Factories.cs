// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: the server half only (see Mvc.cs).

using System.Text.Encodings.Web;
using DevExtreme.AspNet.Mvc.Builders;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DevExtreme.AspNet.Mvc.Factories;

public sealed class WidgetFactory
{
    private readonly IHtmlHelper _html;
    private readonly RenderState _state;

    internal WidgetFactory(IHtmlHelper html)
    {
        _html = html;
        _state = RenderState.For(html.ViewContext.HttpContext);
    }

    public ButtonBuilder Button() => new(_state);

    public DataGridBuilder<T> DataGrid<T>() => new(_state);

    public DropDownBoxBuilder DropDownBox() => new(_state);

    public ListBuilder List() => new(_state);

    public PopupBuilder Popup() => new(_state, this);

    public SwitchBuilder Switch() => new(_state);

    public TabPanelBuilder TabPanel() => new(_state);

    public TextAreaBuilder TextArea() => new(_state);

    public TextBoxBuilder TextBox() => new(_state);

    /// <summary>
    /// Makes what the view writes until the returned object is disposed a client template,
    /// <c>&lt;script type="text/html" id="name"&gt;</c>; the widgets in it are created each time
    /// the template is drawn.
    /// </summary>
    public IDisposable NamedTemplate(string name)
    {
        var writer = _html.ViewContext.Writer;
        Append(writer, new HtmlContent(w => _state.BeginTemplate(w, name)));
        return new TemplateEnd(() => Append(writer, new HtmlContent(_state.EndTemplate)));
    }

    /// <summary>
    /// The markers go into the view's buffer (which takes HTML content as it is) so that they are
    /// written in order with the widgets, which are written when the buffer is; a plain writer
    /// takes their text at once.
    /// </summary>
    private static void Append(TextWriter writer, IHtmlContent content) => writer.Write(content);

    private sealed class HtmlContent(Action<TextWriter> write) : IHtmlContent
    {
        public void WriteTo(TextWriter writer, HtmlEncoder encoder) => write(writer);

        public override string ToString()
        {
            var writer = new StringWriter();
            write(writer);
            return writer.ToString();
        }
    }

    private sealed class TemplateEnd(Action end) : IDisposable
    {
        public void Dispose() => end();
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
