// A stand-in for DevExtreme's ASP.NET MVC wrappers (DevExtreme.AspNet.Mvc), written for this
// project: the server half only (see Mvc.cs). Each builder gathers its widget's options; the
// widget is written as an element and a script that creates it with them. Values go as JSON,
// handlers and JS as script, templates as <script type="text/html"> blocks for DevExtreme's
// template engine (dx.aspnet.mvc.js), with the widgets inside them created when they are drawn.

using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using DevExtreme.AspNet.Mvc.Factories;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;

namespace DevExtreme.AspNet.Mvc.Builders;

/// <summary>
/// One widget: its DevExtreme name (dxButton, …), its element's id and its options.
/// </summary>
public abstract class WidgetBuilder<TBuilder> : IHtmlContent, IWidget where TBuilder : WidgetBuilder<TBuilder>
{
    private readonly RenderState _state;
    private readonly string _name;
    private readonly Dictionary<string, object?> _elementAttr = new();
    private string? _id;

    internal WidgetBuilder(RenderState state, string name)
    {
        _state = state;
        _name = name;
    }

    internal Dictionary<string, object?> Options { get; } = new();

    string IWidget.Name => _name;

    private protected TBuilder Set(string option, object? value)
    {
        Options[option] = value;
        return (TBuilder)this;
    }

    public TBuilder ID(string id)
    {
        _id = id;
        _elementAttr["id"] = id;
        return (TBuilder)this;
    }

    /// <summary>
    /// An id computed in the browser when the widget is created (the element is in the page then).
    /// </summary>
    public TBuilder ID(JS id)
    {
        _elementAttr["id"] = id;
        return (TBuilder)this;
    }

    public TBuilder ElementAttr(string name, object value)
    {
        _elementAttr[name] = value;
        return (TBuilder)this;
    }

    public TBuilder Width(int width) => Set("width", width);

    public TBuilder Width(string width) => Set("width", width);

    public TBuilder Height(int height) => Set("height", height);

    public TBuilder Height(string height) => Set("height", height);

    public TBuilder Visible(bool visible) => Set("visible", visible);

    /// <summary>
    /// The options as a widget inside another widget's options (a toolbar item) takes them.
    /// </summary>
    Dictionary<string, object?> IWidget.WidgetOptions()
    {
        if (_elementAttr.Count > 0)
        {
            Options["elementAttr"] = _elementAttr;
        }
        return Options;
    }

    /// <summary>
    /// Outside a template: the element, then a script creating the widget once the page is ready,
    /// then the templates its options named. Inside one: the element and the template code that
    /// hands the widget to dx.aspnet.mvc.js, which creates it once the template is drawn.
    /// </summary>
    public void WriteTo(TextWriter writer, HtmlEncoder encoder)
    {
        var id = _id ?? "dx-" + Guid.NewGuid().ToString("N");
        var options = _state.Script(((IWidget)this).WidgetOptions());
        writer.Write($"<div id=\"{encoder.Encode(id)}\"></div>");
        if (_state.InTemplate)
        {
            writer.Write($"<%!function(){{DevExpress.aspnet.createComponent(\"{_name}\",{options},{JsonSerializer.Serialize(id)});}}()%>");
            return;
        }
        writer.Write($"<script>$(function(){{DevExpress.aspnet.setTemplateEngine();$(\"#\"+{_state.Script(id)}).{_name}({options});}});</script>");
        _state.WriteTemplates(writer);
    }
}

/// <summary>
/// dxButton.
/// </summary>
public sealed class ButtonBuilder : WidgetBuilder<ButtonBuilder>
{
    internal ButtonBuilder(RenderState state) : base(state, "dxButton")
    {
    }

    public ButtonBuilder Icon(string icon) => Set("icon", icon);

    public ButtonBuilder Text(string text) => Set("text", text);

    public ButtonBuilder Hint(string hint) => Set("hint", hint);

    public ButtonBuilder Type(ButtonType type) => Set("type", Script.Enum(type));

    public ButtonBuilder OnClick(string handler) => Set("onClick", new JS(handler));

    public ButtonBuilder UseSubmitBehavior(bool useSubmitBehavior) => Set("useSubmitBehavior", useSubmitBehavior);
}

/// <summary>
/// A text editor (dxTextBox, dxTextArea): its form field's name, its value and placeholder.
/// </summary>
public abstract class TextEditorBuilder<TBuilder> : WidgetBuilder<TBuilder> where TBuilder : TextEditorBuilder<TBuilder>
{
    private protected TextEditorBuilder(RenderState state, string name) : base(state, name)
    {
    }

    public TBuilder Name(string name) => Set("name", name);

    public TBuilder Value(string? value) => Set("value", value);

    public TBuilder Placeholder(string placeholder) => Set("placeholder", placeholder);
}

public sealed class TextBoxBuilder : TextEditorBuilder<TextBoxBuilder>
{
    internal TextBoxBuilder(RenderState state) : base(state, "dxTextBox")
    {
    }

    public TextBoxBuilder ReadOnly(bool readOnly) => Set("readOnly", readOnly);
}

/// <summary>
/// dxSwitch.
/// </summary>
public sealed class SwitchBuilder : WidgetBuilder<SwitchBuilder>
{
    internal SwitchBuilder(RenderState state) : base(state, "dxSwitch")
    {
    }

    public SwitchBuilder Value(bool value) => Set("value", value);

    public SwitchBuilder OnValueChanged(string handler) => Set("onValueChanged", new JS(handler));
}

public sealed class TextAreaBuilder : TextEditorBuilder<TextAreaBuilder>
{
    internal TextAreaBuilder(RenderState state) : base(state, "dxTextArea")
    {
    }

    public TextAreaBuilder MaxLength(int maxLength) => Set("maxLength", maxLength);
}

/// <summary>
/// dxDropDownBox: its value (a list of keys), its items and the template of its drop-down.
/// </summary>
public sealed class DropDownBoxBuilder : WidgetBuilder<DropDownBoxBuilder>
{
    internal DropDownBoxBuilder(RenderState state) : base(state, "dxDropDownBox")
    {
    }

    public DropDownBoxBuilder Name(string name) => Set("name", name);

    public DropDownBoxBuilder Value(object? value) => Set("value", new Data(value));

    public DropDownBoxBuilder ValueExpr(string valueExpr) => Set("valueExpr", valueExpr);

    public DropDownBoxBuilder DisplayExpr(string displayExpr) => Set("displayExpr", displayExpr);

    public DropDownBoxBuilder DataSource(IEnumerable data, params string[] key) => Set("dataSource", Script.Store(data, key));

    public DropDownBoxBuilder ContentTemplate(TemplateName templateName) => Set("contentTemplate", templateName);
}

/// <summary>
/// dxList.
/// </summary>
public sealed class ListBuilder : WidgetBuilder<ListBuilder>
{
    internal ListBuilder(RenderState state) : base(state, "dxList")
    {
    }

    public ListBuilder DataSource(JS data) => Set("dataSource", data);

    public ListBuilder KeyExpr(string keyExpr) => Set("keyExpr", keyExpr);

    public ListBuilder ItemTemplate(RazorBlock template) => Set("itemTemplate", template);

    public ListBuilder ShowSelectionControls(bool showSelectionControls) => Set("showSelectionControls", showSelectionControls);

    public ListBuilder SelectionMode(ListSelectionMode selectionMode) => Set("selectionMode", Script.Enum(selectionMode));

    public ListBuilder SelectByClick(bool selectByClick) => Set("selectByClick", selectByClick);

    public ListBuilder OnSelectionChanged(RazorBlock handler) => Set("onSelectionChanged", new Handler(handler));

    public ListBuilder OnContentReady(RazorBlock handler) => Set("onContentReady", new Handler(handler));
}

/// <summary>
/// dxTabPanel: a tab per item, its title and template.
/// </summary>
public sealed class TabPanelBuilder : WidgetBuilder<TabPanelBuilder>
{
    internal TabPanelBuilder(RenderState state) : base(state, "dxTabPanel")
    {
    }

    public TabPanelBuilder Items(Action<CollectionFactory<TabPanelItemBuilder>> configure)
    {
        var items = new CollectionFactory<TabPanelItemBuilder>(() => new TabPanelItemBuilder());
        configure(items);
        return Set("items", items.Items.Select(i => (object?)i.Options).ToList());
    }

    public TabPanelBuilder SelectedIndex(int selectedIndex) => Set("selectedIndex", selectedIndex);

    public TabPanelBuilder OnTitleClick(string handler) => Set("onTitleClick", new JS(handler));

    public TabPanelBuilder SwipeEnabled(bool swipeEnabled) => Set("swipeEnabled", swipeEnabled);

    public TabPanelBuilder DeferRendering(bool deferRendering) => Set("deferRendering", deferRendering);

    public TabPanelBuilder FocusStateEnabled(bool focusStateEnabled) => Set("focusStateEnabled", focusStateEnabled);
}

public sealed class TabPanelItemBuilder
{
    internal TabPanelItemBuilder()
    {
    }

    internal Dictionary<string, object?> Options { get; } = new();

    public TabPanelItemBuilder Title(string title)
    {
        Options["title"] = title;
        return this;
    }

    public TabPanelItemBuilder Template(RazorBlock template)
    {
        Options["template"] = template;
        return this;
    }

    /// <summary>
    /// A field of the item's data, which the widget's events hand on (itemData).
    /// </summary>
    public TabPanelItemBuilder Option(string name, object? value)
    {
        Options[name] = new Data(value);
        return this;
    }
}

/// <summary>
/// dxPopup, hidden until shown; its content template is chosen in the browser.
/// </summary>
public sealed class PopupBuilder : WidgetBuilder<PopupBuilder>
{
    private readonly WidgetFactory _widgets;

    internal PopupBuilder(RenderState state, WidgetFactory widgets) : base(state, "dxPopup")
    {
        _widgets = widgets;
    }

    public PopupBuilder Title(string title) => Set("title", title);

    public PopupBuilder ShowTitle(bool showTitle) => Set("showTitle", showTitle);

    public PopupBuilder ToolbarItems(Action<CollectionFactory<PopupToolbarItemBuilder>> configure)
    {
        var items = new CollectionFactory<PopupToolbarItemBuilder>(() => new PopupToolbarItemBuilder(_widgets));
        configure(items);
        return Set("toolbarItems", items.Items.Select(i => (object?)i.Options).ToList());
    }

    public PopupBuilder Container(string container) => Set("container", container);

    public PopupBuilder DragEnabled(bool dragEnabled) => Set("dragEnabled", dragEnabled);

    public PopupBuilder ShowCloseButton(bool showCloseButton) => Set("showCloseButton", showCloseButton);

    public PopupBuilder Position(Action<PositionConfigBuilder> configure)
    {
        var position = new PositionConfigBuilder();
        configure(position);
        return Set("position", position.Options);
    }
}

public sealed class PopupToolbarItemBuilder
{
    private readonly WidgetFactory _widgets;

    internal PopupToolbarItemBuilder(WidgetFactory widgets)
    {
        _widgets = widgets;
    }

    internal Dictionary<string, object?> Options { get; } = new();

    /// <summary>
    /// The item's widget: its name and options (the widget itself is drawn by the toolbar).
    /// </summary>
    public PopupToolbarItemBuilder Widget(Func<WidgetFactory, IHtmlContent> configure)
    {
        var widget = (IWidget)configure(_widgets);
        Options["widget"] = widget.Name;
        Options["options"] = widget.WidgetOptions();
        return this;
    }

    public PopupToolbarItemBuilder Toolbar(Toolbar toolbar)
    {
        Options["toolbar"] = Script.Enum(toolbar);
        return this;
    }

    public PopupToolbarItemBuilder Location(ToolbarItemLocation location)
    {
        Options["location"] = Script.Enum(location);
        return this;
    }
}

/// <summary>
/// Where a popup is placed: "horizontal vertical" pairs.
/// </summary>
public sealed class PositionConfigBuilder
{
    internal PositionConfigBuilder()
    {
    }

    internal Dictionary<string, object?> Options { get; } = new();

    public PositionConfigBuilder At(HorizontalAlignment x, VerticalAlignment y) => Pair("at", x, y);

    public PositionConfigBuilder My(HorizontalAlignment x, VerticalAlignment y) => Pair("my", x, y);

    public PositionConfigBuilder Collision(PositionResolveCollision x, PositionResolveCollision y) => Pair("collision", x, y);

    private PositionConfigBuilder Pair(string option, Enum x, Enum y)
    {
        Options[option] = Script.Enum(x) + " " + Script.Enum(y);
        return this;
    }
}

/// <summary>
/// dxDataGrid over an array store of the items (keyed by the DataSource key). Without a Columns
/// call the columns are those of the items' public properties (the runtime type of the first
/// item, else T), leaving out those with [Display(AutoGenerateField = false)], [JsonIgnore] or
/// a FHIR model type (the store never holds those).
/// </summary>
public sealed class DataGridBuilder<T> : WidgetBuilder<DataGridBuilder<T>>
{
    private IEnumerable _data = Array.Empty<object>();
    private CollectionFactory<DataGridColumnBuilder<T>>? _columns;

    internal DataGridBuilder(RenderState state) : base(state, "dxDataGrid")
    {
    }

    public DataGridBuilder<T> DataSource(IEnumerable data, params string[] key)
    {
        _data = data;
        Set("dataSource", Script.Store(data, key));
        return GenerateColumns();
    }

    public DataGridBuilder<T> Columns(Action<CollectionFactory<DataGridColumnBuilder<T>>> configure)
    {
        _columns ??= new(() => new DataGridColumnBuilder<T>(null, null));
        configure(_columns);
        return Set("columns", _columns.Items.Select(c => (object?)c.Options).ToList());
    }

    public DataGridBuilder<T> FocusedRowKey(object key) => Set("focusedRowKey", new Data(key));

    public DataGridBuilder<T> Paging(Action<DataGridPagingBuilder> configure)
    {
        var paging = new DataGridPagingBuilder();
        configure(paging);
        return Set("paging", paging.Options);
    }

    public DataGridBuilder<T> ShowRowLines(bool showRowLines) => Set("showRowLines", showRowLines);

    public DataGridBuilder<T> ShowColumnLines(bool showColumnLines) => Set("showColumnLines", showColumnLines);

    public DataGridBuilder<T> ShowBorders(bool showBorders) => Set("showBorders", showBorders);

    public DataGridBuilder<T> AllowColumnReordering(bool allowColumnReordering) => Set("allowColumnReordering", allowColumnReordering);

    public DataGridBuilder<T> AllowColumnResizing(bool allowColumnResizing) => Set("allowColumnResizing", allowColumnResizing);

    public DataGridBuilder<T> RowAlternationEnabled(bool rowAlternationEnabled) => Set("rowAlternationEnabled", rowAlternationEnabled);

    public DataGridBuilder<T> FocusedRowEnabled(bool focusedRowEnabled) => Set("focusedRowEnabled", focusedRowEnabled);

    public DataGridBuilder<T> OnFocusedRowChanged(string handler) => Set("onFocusedRowChanged", new JS(handler));

    private DataGridBuilder<T> GenerateColumns()
    {
        if (_columns != null)
        {
            return this;
        }
        var itemType = _data.Cast<object>().FirstOrDefault()?.GetType() ?? typeof(T);
        return Set("columns", itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                        && p.GetCustomAttribute<DisplayAttribute>()?.GetAutoGenerateField() != false
                        && p.GetCustomAttribute<JsonIgnoreAttribute>() == null && !Script.IsFhirModel(p.PropertyType))
            .Select(p => (object?)new DataGridColumnBuilder<T>(p.Name, p).Options)
            .ToList());
    }
}

public sealed class DataGridPagingBuilder
{
    internal DataGridPagingBuilder()
    {
    }

    internal Dictionary<string, object?> Options { get; } = new();

    public DataGridPagingBuilder Enabled(bool enabled)
    {
        Options["enabled"] = enabled;
        return this;
    }
}

/// <summary>
/// One grid column: its data field, caption, width, visibility, encoding, CSS class, sorting,
/// filtering and cell template.
/// </summary>
public sealed class DataGridColumnBuilder<T>
{
    internal DataGridColumnBuilder(string? dataField, MemberInfo? member)
    {
        if (dataField != null)
        {
            Options["dataField"] = dataField;
        }
        if (member != null)
        {
            Options["caption"] = member.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? Captionize(member.Name);
        }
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

    internal Dictionary<string, object?> Options { get; } = new();

    private DataGridColumnBuilder<T> Set(string option, object? value)
    {
        Options[option] = value;
        return this;
    }

    public DataGridColumnBuilder<T> Caption(string caption) => Set("caption", caption);

    public DataGridColumnBuilder<T> Width(int width) => Set("width", width);

    public DataGridColumnBuilder<T> CssClass(string cssClass) => Set("cssClass", cssClass);

    public DataGridColumnBuilder<T> Visible(bool visible) => Set("visible", visible);

    public DataGridColumnBuilder<T> EncodeHtml(bool encodeHtml) => Set("encodeHtml", encodeHtml);

    public DataGridColumnBuilder<T> CellTemplate(RazorBlock template) => Set("cellTemplate", template);

    public DataGridColumnBuilder<T> CellTemplate(Func<object, object> template) => CellTemplate(new RazorBlock(template));

    public DataGridColumnBuilder<T> AllowFiltering(bool allowFiltering) => Set("allowFiltering", allowFiltering);

    public DataGridColumnBuilder<T> AllowSorting(bool allowSorting) => Set("allowSorting", allowSorting);
}

internal interface IWidget
{
    string Name { get; }

    Dictionary<string, object?> WidgetOptions();
}

/// <summary>
/// A value written as JSON (data items, keys), never as options.
/// </summary>
internal sealed record Data(object? Value);

/// <summary>
/// An event handler given as a Razor block holding a function's script.
/// </summary>
internal sealed record Handler(RazorBlock Script);

/// <summary>
/// What one response has written of templates: whether a widget is being written inside one,
/// and the template blocks waiting to be written after the outermost one.
/// </summary>
internal sealed class RenderState
{
    private readonly List<string> _templates = new();
    private int _depth;

    public static RenderState For(HttpContext context) =>
        (RenderState)(context.Items[typeof(RenderState)] ??= new RenderState());

    public bool InTemplate => _depth > 0;

    public void BeginTemplate(TextWriter writer, string id)
    {
        writer.Write($"<script type=\"text/html\" id=\"{HtmlEncoder.Default.Encode(id)}\">");
        _depth++;
    }

    public void EndTemplate(TextWriter writer)
    {
        writer.Write("</script>");
        _depth--;
        WriteTemplates(writer);
    }

    /// <summary>
    /// Writes the waiting templates, once no template is open.
    /// </summary>
    public void WriteTemplates(TextWriter writer)
    {
        if (_depth == 0)
        {
            _templates.ForEach(writer.Write);
            _templates.Clear();
        }
    }

    /// <summary>
    /// Options as a script object: JS and handlers as they are, Razor templates as a reference to
    /// their template block, named templates by id, anything else as JSON.
    /// </summary>
    public string Script(object? value)
    {
        switch (value)
        {
            case JS js:
                return js.Expression;
            case Handler handler:
                return handler.Script.Render();
            case TemplateName name:
                return $"$(\"#\"+{Script(name.Name)})";
            case RazorBlock template:
                var id = "dx-template-" + Guid.NewGuid().ToString("N");
                _depth++;
                var markup = template.Render();
                _depth--;
                _templates.Add($"<script type=\"text/html\" id=\"{id}\">{markup}</script>");
                return $"$(\"#{id}\")";
            case Dictionary<string, object?> options:
                return "{" + string.Join(",", options.Select(o => Builders.Script.Json(o.Key) + ":" + Script(o.Value))) + "}";
            case List<object?> items:
                return "[" + string.Join(",", items.Select(Script)) + "]";
            case Data data:
                return Builders.Script.Json(data.Value);
            default:
                return Builders.Script.Json(value);
        }
    }
}

internal static class Script
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        ReferenceHandler = ReferenceHandler.IgnoreCycles,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver
        {
            Modifiers =
            {
                info =>
                {
                    foreach (var property in info.Properties.Where(p => IsFhirModel(p.PropertyType)).ToList())
                    {
                        info.Properties.Remove(property);
                    }
                }
            }
        }
    };

    /// <summary>
    /// JSON that can stand in a script and in template code: no "&lt;/script&gt;", no "%&gt;".
    /// </summary>
    public static string Json(object? value) => JsonSerializer.Serialize(value, JsonOptions).Replace("%", "\\u0025");

    public static string Enum(Enum value)
    {
        var name = value.ToString();
        return char.ToLowerInvariant(name[0]) + name[1..];
    }

    /// <summary>
    /// An array store of the items (each as its own type), keyed by one field or several.
    /// </summary>
    public static Dictionary<string, object?> Store(IEnumerable data, string[] key) => new()
    {
        ["store"] = new Dictionary<string, object?>
        {
            ["type"] = "array",
            ["key"] = new Data(key.Length == 1 ? key[0] : key),
            ["data"] = new Data(data.Cast<object>().ToList())
        }
    };

    /// <summary>
    /// A type of the FHIR model (Hl7.Fhir.Model), or a list of one.
    /// </summary>
    public static bool IsFhirModel(Type type)
    {
        var element = type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type) ? type.GetGenericArguments()[0] : type;
        return element.Namespace?.StartsWith("Hl7.Fhir", StringComparison.Ordinal) == true;
    }
}
