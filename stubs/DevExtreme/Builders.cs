// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: it renders plain HTML, draws no widgets and writes no client scripts. It holds only
// what the project's views and DataGridColumnHelper call. Options that only steer the browser
// widget (paging, focus, drag, event handlers, selection mode, …) are accepted and ignored.

using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json.Serialization;
using DevExtreme.AspNet.Mvc.Factories;
using Microsoft.AspNetCore.Html;

namespace DevExtreme.AspNet.Mvc.Builders;

/// <summary>
/// A widget written as one HTML element: its id, element attributes, size and visibility go on
/// the start tag.
/// </summary>
public abstract class WidgetBuilder<TBuilder> : IHtmlContent where TBuilder : WidgetBuilder<TBuilder>
{
    private readonly List<(string Name, string? Value)> _elementAttributes = new();
    private string? _id;
    private string? _width;
    private string? _height;
    private bool _visible = true;

    private TBuilder Self => (TBuilder)this;

    public TBuilder ID(string id)
    {
        _id = id;
        return Self;
    }

    /// <summary>
    /// An id computed in the browser: the element gets none.
    /// </summary>
    public TBuilder ID(JS id) => Self;

    public TBuilder ElementAttr(string name, object value)
    {
        _elementAttributes.Add((name, Convert.ToString(value, CultureInfo.InvariantCulture)));
        return Self;
    }

    public TBuilder Width(int width) => Width(width + "px");

    public TBuilder Width(string width)
    {
        _width = width;
        return Self;
    }

    public TBuilder Height(int height) => Height(height + "px");

    public TBuilder Height(string height)
    {
        _height = height;
        return Self;
    }

    public TBuilder Visible(bool visible)
    {
        _visible = visible;
        return Self;
    }

    public abstract void WriteTo(TextWriter writer, HtmlEncoder encoder);

    /// <summary>
    /// Writes the start tag with the id, the given attributes (null values left out), the element
    /// attributes, the size as a style and <c>hidden</c> when not visible.
    /// </summary>
    protected void WriteStartTag(TextWriter writer, HtmlEncoder encoder, string tag, params (string Name, string? Value)[] attributes)
    {
        writer.Write('<');
        writer.Write(tag);
        Markup.WriteAttribute(writer, encoder, "id", _id);
        foreach (var (name, value) in attributes.Concat(_elementAttributes))
        {
            Markup.WriteAttribute(writer, encoder, name, value);
        }
        if (_width != null || _height != null)
        {
            Markup.WriteAttribute(writer, encoder, "style", (_width != null ? $"width:{_width};" : "") + (_height != null ? $"height:{_height};" : ""));
        }
        if (!_visible)
        {
            Markup.WriteAttribute(writer, encoder, "hidden", "");
        }
        writer.Write('>');
    }
}

/// <summary>
/// <c>&lt;button&gt;</c> with its icon (as an <c>&lt;i class&gt;</c>), text and hint (title);
/// a submit button when UseSubmitBehavior(true).
/// </summary>
public sealed class ButtonBuilder : WidgetBuilder<ButtonBuilder>
{
    private string? _icon;
    private string? _text;
    private string? _hint;
    private bool _submit;

    internal ButtonBuilder()
    {
    }

    public ButtonBuilder Icon(string icon)
    {
        _icon = icon;
        return this;
    }

    public ButtonBuilder Text(string text)
    {
        _text = text;
        return this;
    }

    public ButtonBuilder Hint(string hint)
    {
        _hint = hint;
        return this;
    }

    public ButtonBuilder Type(ButtonType type) => this;

    public ButtonBuilder OnClick(string handler) => this;

    public ButtonBuilder UseSubmitBehavior(bool useSubmitBehavior)
    {
        _submit = useSubmitBehavior;
        return this;
    }

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "button", ("type", _submit ? "submit" : "button"), ("title", _hint));
        if (_icon != null)
        {
            writer.Write("<i");
            Markup.WriteAttribute(writer, encoder, "class", _icon);
            writer.Write("></i>");
        }
        encoder.Encode(writer, _text ?? "");
        writer.Write("</button>");
    }
}

/// <summary>
/// <c>&lt;input type="text"&gt;</c> with its name and value.
/// </summary>
public sealed class TextBoxBuilder : WidgetBuilder<TextBoxBuilder>
{
    private string? _name;
    private string? _value;
    private string? _placeholder;
    private bool _readOnly;

    internal TextBoxBuilder()
    {
    }

    public TextBoxBuilder Name(string name)
    {
        _name = name;
        return this;
    }

    public TextBoxBuilder Value(string? value)
    {
        _value = value;
        return this;
    }

    public TextBoxBuilder Placeholder(string placeholder)
    {
        _placeholder = placeholder;
        return this;
    }

    public TextBoxBuilder ReadOnly(bool readOnly)
    {
        _readOnly = readOnly;
        return this;
    }

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "input", ("type", "text"), ("name", _name), ("value", _value),
            ("placeholder", _placeholder), ("readonly", _readOnly ? "" : null));
    }
}

/// <summary>
/// <c>&lt;textarea&gt;</c> with its name and value.
/// </summary>
public sealed class TextAreaBuilder : WidgetBuilder<TextAreaBuilder>
{
    private string? _name;
    private string? _value;
    private string? _placeholder;
    private int? _maxLength;

    internal TextAreaBuilder()
    {
    }

    public TextAreaBuilder Name(string name)
    {
        _name = name;
        return this;
    }

    public TextAreaBuilder Value(string? value)
    {
        _value = value;
        return this;
    }

    public TextAreaBuilder Placeholder(string placeholder)
    {
        _placeholder = placeholder;
        return this;
    }

    public TextAreaBuilder MaxLength(int maxLength)
    {
        _maxLength = maxLength;
        return this;
    }

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "textarea", ("name", _name), ("placeholder", _placeholder),
            ("maxlength", _maxLength?.ToString(CultureInfo.InvariantCulture)));
        encoder.Encode(writer, _value ?? "");
        writer.Write("</textarea>");
    }
}

/// <summary>
/// A drop-down box posts its value as a hidden input (several values joined with commas, as the
/// widget posts them) and shows the display text of the data items whose ValueExpr matches.
/// </summary>
public sealed class DropDownBoxBuilder : WidgetBuilder<DropDownBoxBuilder>
{
    private string? _name;
    private object? _value;
    private string? _valueExpr;
    private string? _displayExpr;
    private IEnumerable _data = Array.Empty<object>();

    internal DropDownBoxBuilder()
    {
    }

    public DropDownBoxBuilder Name(string name)
    {
        _name = name;
        return this;
    }

    public DropDownBoxBuilder Value(object? value)
    {
        _value = value;
        return this;
    }

    public DropDownBoxBuilder ValueExpr(string valueExpr)
    {
        _valueExpr = valueExpr;
        return this;
    }

    public DropDownBoxBuilder DisplayExpr(string displayExpr)
    {
        _displayExpr = displayExpr;
        return this;
    }

    public DropDownBoxBuilder DataSource(IEnumerable data, params string[] key)
    {
        _data = data;
        return this;
    }

    public DropDownBoxBuilder ContentTemplate(TemplateName templateName) => this;

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        var values = _value switch
        {
            null => new List<object?>(),
            string text => new List<object?> { text },
            IEnumerable many => many.Cast<object?>().ToList(),
            var one => new List<object?> { one }
        };
        var items = _data.Cast<object>().ToList();
        var texts = values.Select(value =>
        {
            var item = _valueExpr == null ? null : items.FirstOrDefault(i => Equals(Markup.Get(i, _valueExpr), value));
            return item != null && _displayExpr != null ? Markup.Text(Markup.Get(item, _displayExpr)) : Markup.Text(value);
        });

        WriteStartTag(writer, encoder, "div");
        writer.Write("<input type=\"hidden\"");
        Markup.WriteAttribute(writer, encoder, "name", _name);
        Markup.WriteAttribute(writer, encoder, "value", string.Join(",", values.Select(Markup.Text)));
        writer.Write("><span>");
        encoder.Encode(writer, string.Join(", ", texts));
        writer.Write("</span></div>");
    }
}

/// <summary>
/// <c>&lt;ul&gt;</c>. The project's lists take their items from the browser (a JS data source),
/// so the list is written empty.
/// </summary>
public sealed class ListBuilder : WidgetBuilder<ListBuilder>
{
    internal ListBuilder()
    {
    }

    public ListBuilder DataSource(JS data) => this;

    public ListBuilder KeyExpr(string keyExpr) => this;

    public ListBuilder ItemTemplate(RazorBlock template) => this;

    public ListBuilder ShowSelectionControls(bool showSelectionControls) => this;

    public ListBuilder SelectionMode(ListSelectionMode selectionMode) => this;

    public ListBuilder SelectByClick(bool selectByClick) => this;

    public ListBuilder OnSelectionChanged(RazorBlock handler) => this;

    public ListBuilder OnContentReady(RazorBlock handler) => this;

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "ul");
        writer.Write("</ul>");
    }
}

/// <summary>
/// A <c>&lt;div&gt;</c> with one <c>&lt;section&gt;</c> per tab: its title as a heading, then its
/// rendered template.
/// </summary>
public sealed class TabPanelBuilder : WidgetBuilder<TabPanelBuilder>
{
    private readonly CollectionFactory<TabPanelItemBuilder> _items = new(() => new TabPanelItemBuilder());

    internal TabPanelBuilder()
    {
    }

    public TabPanelBuilder Items(Action<CollectionFactory<TabPanelItemBuilder>> configure)
    {
        configure(_items);
        return this;
    }

    public TabPanelBuilder SwipeEnabled(bool swipeEnabled) => this;

    public TabPanelBuilder DeferRendering(bool deferRendering) => this;

    public TabPanelBuilder FocusStateEnabled(bool focusStateEnabled) => this;

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "div");
        foreach (var item in _items.Items)
        {
            item.WriteTo(writer, encoder);
        }
        writer.Write("</div>");
    }
}

public sealed class TabPanelItemBuilder
{
    private string? _title;
    private RazorBlock? _template;

    internal TabPanelItemBuilder()
    {
    }

    public TabPanelItemBuilder Title(string title)
    {
        _title = title;
        return this;
    }

    public TabPanelItemBuilder Template(RazorBlock template)
    {
        _template = template;
        return this;
    }

    internal void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        writer.Write("<section><h3>");
        encoder.Encode(writer, _title ?? "");
        writer.Write("</h3>");
        _template?.WriteTo(writer, encoder, this);
        writer.Write("</section>");
    }
}

/// <summary>
/// A <c>&lt;div&gt;</c> with the title as a heading and the toolbar items' widgets. Its content
/// is chosen in the browser, so none is written.
/// </summary>
public sealed class PopupBuilder : WidgetBuilder<PopupBuilder>
{
    private readonly CollectionFactory<PopupToolbarItemBuilder> _toolbarItems;
    private string? _title;
    private bool _showTitle = true;

    internal PopupBuilder(WidgetFactory widgets)
    {
        _toolbarItems = new(() => new PopupToolbarItemBuilder(widgets));
    }

    public PopupBuilder Title(string title)
    {
        _title = title;
        return this;
    }

    public PopupBuilder ShowTitle(bool showTitle)
    {
        _showTitle = showTitle;
        return this;
    }

    public PopupBuilder ToolbarItems(Action<CollectionFactory<PopupToolbarItemBuilder>> configure)
    {
        configure(_toolbarItems);
        return this;
    }

    public PopupBuilder Container(string container) => this;

    public PopupBuilder DragEnabled(bool dragEnabled) => this;

    public PopupBuilder ShowCloseButton(bool showCloseButton) => this;

    public PopupBuilder Position(Action<PositionConfigBuilder> configure) => this;

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        WriteStartTag(writer, encoder, "div");
        if (_showTitle && _title != null)
        {
            writer.Write("<h2>");
            encoder.Encode(writer, _title);
            writer.Write("</h2>");
        }
        writer.Write("<div>");
        foreach (var item in _toolbarItems.Items)
        {
            item.Content?.WriteTo(writer, encoder);
        }
        writer.Write("</div></div>");
    }
}

public sealed class PopupToolbarItemBuilder
{
    private readonly WidgetFactory _widgets;

    internal PopupToolbarItemBuilder(WidgetFactory widgets)
    {
        _widgets = widgets;
    }

    internal IHtmlContent? Content { get; private set; }

    public PopupToolbarItemBuilder Widget(Func<WidgetFactory, IHtmlContent> configure)
    {
        Content = configure(_widgets);
        return this;
    }

    public PopupToolbarItemBuilder Toolbar(Toolbar toolbar) => this;

    public PopupToolbarItemBuilder Location(ToolbarItemLocation location) => this;
}

/// <summary>
/// Where the browser places a popup: nothing is placed here.
/// </summary>
public sealed class PositionConfigBuilder
{
    private PositionConfigBuilder()
    {
    }

    public PositionConfigBuilder At(HorizontalAlignment x, VerticalAlignment y) => this;

    public PositionConfigBuilder My(HorizontalAlignment x, VerticalAlignment y) => this;

    public PositionConfigBuilder Collision(PositionResolveCollision x, PositionResolveCollision y) => this;
}

/// <summary>
/// A <c>&lt;table&gt;</c>: a header row of the visible columns' captions, then a row per data
/// item with its key (the DataSource key fields, joined with commas) as data-key. Without a
/// Columns call the columns are generated from the items' public properties (the runtime type of
/// the first item, else T), leaving out those with [Display(AutoGenerateField = false)] or
/// [JsonIgnore] (the browser grid never receives those), captioned by [Display(Name)].
/// All rows are written: paging and scrolling belong to the browser widget.
/// </summary>
public sealed class DataGridBuilder<T> : WidgetBuilder<DataGridBuilder<T>>
{
    private IEnumerable _data = Array.Empty<object>();
    private string[] _key = [];
    private CollectionFactory<DataGridColumnBuilder<T>>? _columns;
    private string? _focusedRowKey;

    internal DataGridBuilder()
    {
    }

    public DataGridBuilder<T> DataSource(IEnumerable data, params string[] key)
    {
        _data = data;
        _key = key;
        return this;
    }

    public DataGridBuilder<T> Columns(Action<CollectionFactory<DataGridColumnBuilder<T>>> configure)
    {
        _columns ??= new(() => new DataGridColumnBuilder<T>(null, _ => null));
        configure(_columns);
        return this;
    }

    /// <summary>
    /// The row with this key gets the class dx-row-focused.
    /// </summary>
    public DataGridBuilder<T> FocusedRowKey(object key)
    {
        _focusedRowKey = Markup.Text(key);
        return this;
    }

    public DataGridBuilder<T> Paging(Action<DataGridPagingBuilder> configure) => this;

    public DataGridBuilder<T> ShowRowLines(bool showRowLines) => this;

    public DataGridBuilder<T> ShowColumnLines(bool showColumnLines) => this;

    public DataGridBuilder<T> ShowBorders(bool showBorders) => this;

    public DataGridBuilder<T> AllowColumnReordering(bool allowColumnReordering) => this;

    public DataGridBuilder<T> AllowColumnResizing(bool allowColumnResizing) => this;

    public DataGridBuilder<T> RowAlternationEnabled(bool rowAlternationEnabled) => this;

    public DataGridBuilder<T> FocusedRowEnabled(bool focusedRowEnabled) => this;

    public DataGridBuilder<T> OnFocusedRowChanged(string handler) => this;

    public override void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        var items = _data.Cast<object>().ToList();
        var columns = (_columns?.Items ?? GenerateColumns(items.FirstOrDefault()?.GetType() ?? typeof(T)))
            .Where(c => c.IsVisible)
            .ToList();

        WriteStartTag(writer, encoder, "table");
        writer.Write("<thead><tr>");
        foreach (var column in columns)
        {
            column.WriteHeader(writer, encoder);
        }
        writer.Write("</tr></thead><tbody>");
        foreach (var item in items)
        {
            var key = string.Join(",", _key.Select(k => Markup.Text(Markup.Get(item, k))));
            writer.Write("<tr");
            Markup.WriteAttribute(writer, encoder, "data-key", key);
            Markup.WriteAttribute(writer, encoder, "class", key == _focusedRowKey ? "dx-row-focused" : null);
            writer.Write('>');
            foreach (var column in columns)
            {
                column.WriteCell(writer, encoder, item);
            }
            writer.Write("</tr>");
        }
        writer.Write("</tbody></table>");
    }

    private static List<DataGridColumnBuilder<T>> GenerateColumns(Type itemType)
    {
        return itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                        && p.GetCustomAttribute<DisplayAttribute>()?.GetAutoGenerateField() != false
                        && p.GetCustomAttribute<JsonIgnoreAttribute>() == null)
            .Select(p => new DataGridColumnBuilder<T>(p, item => Markup.Get(item, p.Name)))
            .ToList();
    }
}

/// <summary>
/// Paging belongs to the browser widget: every row is written.
/// </summary>
public sealed class DataGridPagingBuilder
{
    private DataGridPagingBuilder()
    {
    }

    public DataGridPagingBuilder Enabled(bool enabled) => this;
}

/// <summary>
/// One grid column: a <c>&lt;th&gt;</c> with its caption and a <c>&lt;td&gt;</c> per row with the
/// value (HTML-encoded unless EncodeHtml(false)) or, when it has one, the cell template rendered
/// for that row's item. CssClass goes on both, Width on the header cell.
/// </summary>
public sealed class DataGridColumnBuilder<T>
{
    private readonly Func<object, object?> _value;
    private string _caption;
    private int? _width;
    private string? _cssClass;
    private bool _encodeHtml = true;
    private RazorBlock? _cellTemplate;

    internal DataGridColumnBuilder(MemberInfo? member, Func<object, object?> value)
    {
        _value = value;
        _caption = member == null ? "" : member.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? Captionize(member.Name);
    }

    internal bool IsVisible { get; private set; } = true;

    public DataGridColumnBuilder<T> Caption(string caption)
    {
        _caption = caption;
        return this;
    }

    public DataGridColumnBuilder<T> Width(int width)
    {
        _width = width;
        return this;
    }

    public DataGridColumnBuilder<T> CssClass(string cssClass)
    {
        _cssClass = cssClass;
        return this;
    }

    public DataGridColumnBuilder<T> Visible(bool visible)
    {
        IsVisible = visible;
        return this;
    }

    public DataGridColumnBuilder<T> EncodeHtml(bool encodeHtml)
    {
        _encodeHtml = encodeHtml;
        return this;
    }

    public DataGridColumnBuilder<T> CellTemplate(RazorBlock template)
    {
        _cellTemplate = template;
        return this;
    }

    public DataGridColumnBuilder<T> CellTemplate(Func<object, object> template) => CellTemplate(new RazorBlock(template));

    public DataGridColumnBuilder<T> AllowFiltering(bool allowFiltering) => this;

    public DataGridColumnBuilder<T> AllowSorting(bool allowSorting) => this;

    internal void WriteHeader(TextWriter writer, HtmlEncoder encoder)
    {
        writer.Write("<th");
        Markup.WriteAttribute(writer, encoder, "class", _cssClass);
        Markup.WriteAttribute(writer, encoder, "style", _width == null ? null : $"width:{_width}px");
        writer.Write('>');
        encoder.Encode(writer, _caption);
        writer.Write("</th>");
    }

    internal void WriteCell(TextWriter writer, HtmlEncoder encoder, object item)
    {
        writer.Write("<td");
        Markup.WriteAttribute(writer, encoder, "class", _cssClass);
        writer.Write('>');
        if (_cellTemplate != null)
        {
            _cellTemplate.WriteTo(writer, encoder, item);
        }
        else if (_encodeHtml)
        {
            encoder.Encode(writer, Markup.Text(_value(item)));
        }
        else
        {
            writer.Write(Markup.Text(_value(item)));
        }
        writer.Write("</td>");
    }

    /// <summary>
    /// "LastUpdatedStr" → "Last Updated Str", "FhirID" → "Fhir ID".
    /// </summary>
    private static string Captionize(string name)
    {
        var caption = new StringBuilder();
        for (var i = 0; i < name.Length; i++)
        {
            if (i > 0 && char.IsUpper(name[i])
                      && (!char.IsUpper(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]))))
            {
                caption.Append(' ');
            }
            caption.Append(name[i]);
        }
        return caption.ToString();
    }
}

internal static class Markup
{
    /// <summary>
    /// Writes <c> name="value"</c>, the value encoded; nothing for a null value.
    /// </summary>
    public static void WriteAttribute(TextWriter writer, HtmlEncoder encoder, string name, string? value)
    {
        if (value == null)
        {
            return;
        }
        writer.Write(' ');
        writer.Write(name);
        writer.Write("=\"");
        encoder.Encode(writer, value);
        writer.Write('"');
    }

    /// <summary>
    /// Reads a dotted property path ("Item1.Id") from a data item.
    /// </summary>
    public static object? Get(object? item, string path)
    {
        foreach (var name in path.Split('.'))
        {
            item = item?.GetType().GetProperty(name)?.GetValue(item);
        }
        return item;
    }

    public static string Text(object? value) => Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
}
