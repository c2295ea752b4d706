// Stand-in for the DevExpress DxComboBox<TData, TValue> component, written from the app's callers.
// An edit box (text input, or EditBoxTemplate/EditBoxDisplayTemplate for the selected item) with a
// drop-down list over Data. Item text comes from TextFieldName (read by reflection, else ToString()),
// the value from ValueFieldName (else the item itself). Picking an item raises ValueChanged with that
// value. AllowUserInput or SearchMode AutoSearch make the box editable and filter the list while typing;
// with AllowUserInput and a string value, text that matches no item becomes the value.
// Items render with ItemDisplayTemplate, ItemTemplate, the Columns (DxListEditorColumn) or their text.
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxComboBox<TData, TValue> : EditorBase
{
    private readonly ListEditorColumns _columns;
    private bool _open;
    private string _filter;
    private int _highlight = -1;

    public DxComboBox() => _columns = new ListEditorColumns(StateHasChanged);

    [Parameter] public bool AllowUserInput { get; set; }
    [Parameter] public RenderFragment Columns { get; set; }
    [Parameter] public IEnumerable<TData> Data { get; set; }
    [Parameter] public RenderFragment<ComboBoxEditBoxDisplayTemplateContext<TData, TValue>> EditBoxDisplayTemplate { get; set; }
    [Parameter] public RenderFragment<TData> EditBoxTemplate { get; set; }
    [Parameter] public RenderFragment<ComboBoxItemDisplayTemplateContext<TData>> ItemDisplayTemplate { get; set; }
    [Parameter] public RenderFragment<TData> ItemTemplate { get; set; }
    [Parameter] public string NullText { get; set; }
    [Parameter] public ListSearchMode SearchMode { get; set; }
    [Parameter] public bool ShowValidationIcon { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string TextFieldName { get; set; }
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter] public string ValueFieldName { get; set; }

    private bool Searchable => AllowUserInput || SearchMode == ListSearchMode.AutoSearch;

    protected override void OnParametersSet() => UpdateField(ValueExpression);

    private TValue ValueOf(TData item)
    {
        if (!string.IsNullOrEmpty(ValueFieldName))
        {
            var raw = RenderHelpers.ReadMember(item, ValueFieldName);
            if (raw is TValue typed) return typed;
            if (raw == null) return default;
            var target = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
            try { return (TValue)Convert.ChangeType(raw, target); } catch { return default; }
        }
        return item is TValue value ? value : default;
    }

    private string TextOf(TData item)
    {
        if (item == null) return string.Empty;
        if (!string.IsNullOrEmpty(TextFieldName)) return Convert.ToString(RenderHelpers.ReadMember(item, TextFieldName)) ?? string.Empty;
        return item.ToString();
    }

    private bool TryFindSelected(out TData selected)
    {
        if (Data != null && Value != null)
        {
            var comparer = EqualityComparer<TValue>.Default;
            foreach (var item in Data)
            {
                if (comparer.Equals(ValueOf(item), Value)) { selected = item; return true; }
            }
        }
        selected = default;
        return false;
    }

    private List<TData> VisibleItems()
    {
        var items = Data?.ToList() ?? new List<TData>();
        if (_open && Searchable && !string.IsNullOrEmpty(_filter))
            items = items.Where(i => TextOf(i).Contains(_filter, StringComparison.CurrentCultureIgnoreCase)).ToList();
        return items;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var hasSelection = TryFindSelected(out var selected);
        var fieldClass = _field.CssClass;

        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-combobox", _open ? "dxbl-combobox-open" : null, fieldClass, CssClass),
            RenderHelpers.Styles("position:relative;display:inline-block", _open ? "z-index:1001" : null));

        // Columns only register themselves; they render nothing.
        builder.OpenComponent<CascadingValue<ListEditorColumns>>(4);
        builder.AddComponentParameter(5, "Value", _columns);
        builder.AddComponentParameter(6, "IsFixed", true);
        builder.AddComponentParameter(7, "ChildContent", Columns);
        builder.CloseComponent();

        if (_open)
        {
            // A click anywhere outside the edit box and the list closes the list.
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "dxbl-combobox-backdrop");
            builder.AddAttribute(10, "style", "position:fixed;inset:0;z-index:0");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.CloseElement();
        }

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "dxbl-combobox-edit-box");
        builder.AddAttribute(14, "style", "position:relative;z-index:1;display:flex;align-items:center");

        var useTemplate = hasSelection && (EditBoxDisplayTemplate != null || EditBoxTemplate != null) && !(_open && Searchable);
        if (useTemplate)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "dxbl-combobox-edit-template");
            builder.AddAttribute(17, "style", "flex:1 1 auto;min-width:0;cursor:pointer");
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
            if (EditBoxDisplayTemplate != null)
                builder.AddContent(19, EditBoxDisplayTemplate(new ComboBoxEditBoxDisplayTemplateContext<TData, TValue>(selected)));
            else
                builder.AddContent(20, EditBoxTemplate(selected));
            builder.CloseElement();
        }
        else
        {
            string shown = _open && Searchable && _filter != null
                ? _filter
                : hasSelection ? TextOf(selected)
                : Text ?? (AllowUserInput && Value is string typed ? typed : null);
            builder.OpenElement(21, "input");
            builder.AddAttribute(22, "class", "dxbl-combobox-input");
            builder.AddAttribute(23, "style", RenderHelpers.Styles("flex:1 1 auto;min-width:0", Searchable ? null : "cursor:pointer"));
            builder.AddAttribute(24, "type", "text");
            builder.AddAttribute(25, "autocomplete", "off");
            builder.AddAttribute(26, "placeholder", NullText);
            builder.AddAttribute(27, "readonly", !Searchable);
            builder.AddAttribute(28, "value", shown);
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Searchable ? Open : Toggle));
            builder.AddAttribute(30, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
            builder.AddAttribute(31, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownAsync));
            builder.CloseElement();
        }

        // Only the invalid state gets an icon in this stub, when the field's CSS class contains
        // "invalid". The DevExpress editor's ShowValidationIcon also shows a success icon for a
        // valid value.
        if (ShowValidationIcon && fieldClass != null && fieldClass.Contains("invalid"))
        {
            builder.OpenElement(32, "span");
            builder.AddAttribute(33, "class", "dxbl-validation-icon dxbl-validation-icon-invalid");
            builder.AddContent(34, "!");
            builder.CloseElement();
        }

        builder.OpenElement(35, "button");
        builder.AddAttribute(36, "type", "button");
        builder.AddAttribute(37, "class", "dxbl-edit-btn dxbl-combobox-dropdown-btn");
        builder.AddAttribute(38, "tabindex", "-1");
        builder.AddAttribute(39, "aria-label", "Open list");
        builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));
        builder.AddContent(41, "\u25BE");
        builder.CloseElement();

        builder.CloseElement();

        if (_open) RenderList(builder, hasSelection ? selected : default, hasSelection);

        builder.CloseElement();
    }

    private void RenderList(RenderTreeBuilder builder, TData selected, bool hasSelection)
    {
        var items = VisibleItems();
        var columns = _columns.Items;

        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "dxbl-combobox-dropdown");
        builder.AddAttribute(52, "role", "listbox");
        builder.AddAttribute(53, "style", "position:absolute;top:100%;left:0;z-index:2;min-width:100%;max-height:20rem;overflow:auto;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.25rem;box-shadow:0 .25rem .5rem rgba(0,0,0,.15)");

        var useColumns = columns.Count > 0 && ItemDisplayTemplate == null && ItemTemplate == null;
        if (useColumns)
        {
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "dxbl-list-header");
            builder.AddAttribute(56, "style", "display:flex;font-weight:600");
            foreach (var column in columns)
            {
                builder.OpenElement(57, "div");
                builder.AddAttribute(58, "class", "dxbl-list-cell");
                builder.AddAttribute(59, "style", CellStyle(column));
                builder.AddContent(60, column.Caption);
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        var comparer = EqualityComparer<TData>.Default;
        for (var index = 0; index < items.Count; index++)
        {
            var item = items[index];
            var isSelected = hasSelection && comparer.Equals(item, selected);
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", RenderHelpers.Classes("dxbl-list-item", isSelected ? "dxbl-selected" : null, index == _highlight ? "dxbl-focused" : null));
            builder.AddAttribute(63, "role", "option");
            builder.AddAttribute(64, "aria-selected", isSelected ? "true" : "false");
            builder.AddAttribute(65, "style", RenderHelpers.Styles("cursor:pointer;padding:.25rem .5rem", useColumns ? "display:flex" : null,
                index == _highlight || isSelected ? "background:rgba(0,0,0,.08)" : null));
            builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectAsync(item)));
            if (ItemDisplayTemplate != null)
                builder.AddContent(67, ItemDisplayTemplate(new ComboBoxItemDisplayTemplateContext<TData>(item)));
            else if (ItemTemplate != null)
                builder.AddContent(68, ItemTemplate(item));
            else if (useColumns)
            {
                foreach (var column in columns)
                {
                    builder.OpenElement(69, "div");
                    builder.AddAttribute(70, "class", "dxbl-list-cell");
                    builder.AddAttribute(71, "style", CellStyle(column));
                    builder.AddContent(72, Convert.ToString(RenderHelpers.ReadMember(item, column.FieldName)));
                    builder.CloseElement();
                }
            }
            else
                builder.AddContent(73, TextOf(item));
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private static string CellStyle(DxListEditorColumn column) => RenderHelpers.Styles(
        "padding:0 .25rem;overflow:hidden;text-overflow:ellipsis;white-space:nowrap",
        column.Width == null ? "flex:1 1 0" : "flex:0 0 " + RenderHelpers.CssSize(column.Width));

    private void Open()
    {
        if (_open) return;
        _open = true;
        _filter = null;
        _highlight = -1;
    }

    private void Close()
    {
        _open = false;
        _filter = null;
        _highlight = -1;
    }

    private void Toggle()
    {
        if (_open) Close(); else Open();
    }

    private void OnInput(ChangeEventArgs e)
    {
        _filter = e.Value as string ?? string.Empty;
        _open = true;
        _highlight = VisibleItems().Count > 0 ? 0 : -1;
    }

    private async Task OnKeyDownAsync(KeyboardEventArgs e)
    {
        switch (e.Key)
        {
            case "Escape":
                Close();
                break;
            case "ArrowDown":
            case "ArrowUp":
            {
                if (!_open) { Open(); break; }
                var count = VisibleItems().Count;
                if (count == 0) break;
                _highlight = e.Key == "ArrowDown" ? Math.Min(count - 1, _highlight + 1) : Math.Max(0, _highlight - 1);
                break;
            }
            case "Enter":
            {
                if (!_open) break;
                var items = VisibleItems();
                if (_highlight >= 0 && _highlight < items.Count) await SelectAsync(items[_highlight]);
                else if (AllowUserInput && typeof(TValue) == typeof(string) && _filter != null) await CommitUserTextAsync(_filter);
                break;
            }
        }
    }

    private async Task SelectAsync(TData item)
    {
        Close();
        await SetValueAsync(ValueOf(item));
    }

    private async Task CommitUserTextAsync(string text)
    {
        Close();
        foreach (var item in Data ?? Enumerable.Empty<TData>())
        {
            if (!string.Equals(TextOf(item), text, StringComparison.CurrentCultureIgnoreCase)) continue;
            await SetValueAsync(ValueOf(item));
            return;
        }
        await SetValueAsync((TValue)(object)text);
    }

    private async Task SetValueAsync(TValue value)
    {
        if (EqualityComparer<TValue>.Default.Equals(value, Value)) return;
        await ValueChanged.InvokeAsync(value);
        _field.NotifyChanged();
    }
}
