// Stand-in for the DevExpress DxSpinEdit<T> component (a numeric editor), written from the app's callers
// (T is double or int there). A text box: while it has focus it shows the plain number for editing;
// otherwise the value formatted with Mask or DisplayFormat (.NET numeric formats, e.g. "00 std\." or "c2").
// The typed number (clamped to MinValue/MaxValue) raises ValueChanged on every keystroke with
// BindValueMode OnInput, else when the box loses focus; spin buttons (ShowSpinButtons) step it by 1.
// Event attributes the caller adds (onchange, oninput, onblur, ...) are attached to the input element.
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxSpinEdit<T> : EditorBase
{
    private static readonly Type NumberType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
    private static readonly string[] OwnEvents = { "oninput", "onchange", "onfocus", "onblur" };

    private bool _editing;
    private string _text;

    [Parameter] public BindValueMode BindValueMode { get; set; }
    [Parameter] public string DisplayFormat { get; set; }
    [Parameter] public string Mask { get; set; }
    [Parameter] public T MaxValue { get; set; }
    [Parameter] public T MinValue { get; set; }
    [Parameter] public string NullText { get; set; }
    [Parameter] public bool ReadOnly { get; set; }
    [Parameter] public bool ShowSpinButtons { get; set; } = true;
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }

    protected override void OnParametersSet()
    {
        UpdateField(ValueExpression);
        if (!_editing) _text = null;
    }

    private bool HasMin => ParameterWasSet(nameof(MinValue));
    private bool HasMax => ParameterWasSet(nameof(MaxValue));
    private readonly HashSet<string> _setParameters = new(StringComparer.OrdinalIgnoreCase);

    private bool ParameterWasSet(string name) => _setParameters.Contains(name);

    public override Task SetParametersAsync(ParameterView parameters)
    {
        foreach (var parameter in parameters) _setParameters.Add(parameter.Name);
        return base.SetParametersAsync(parameters);
    }

    private string EditText() => Value == null ? string.Empty : Convert.ToString(Value, CultureInfo.CurrentCulture);

    private string ShownText()
    {
        if (_editing) return _text ?? EditText();
        if (Value == null) return null;
        // Outside editing, this stub uses Mask only as a display format, and while the box has
        // focus it shows the bare number. In DevExpress DxSpinEdit, a Mask also shapes the text as
        // the user types.
        var format = !string.IsNullOrEmpty(Mask) ? Mask : DisplayFormat;
        try { return RenderHelpers.Format(Value, format); }
        catch (FormatException) { return EditText(); }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var inputEvents = new List<KeyValuePair<string, object>>();
        var rootAttributes = new Dictionary<string, object>();
        if (AdditionalAttributes != null)
        {
            foreach (var pair in AdditionalAttributes)
            {
                if (!pair.Key.StartsWith("on", StringComparison.OrdinalIgnoreCase)) rootAttributes[pair.Key] = pair.Value;
                else if (!OwnEvents.Contains(pair.Key, StringComparer.OrdinalIgnoreCase)) inputEvents.Add(pair);
            }
        }

        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, rootAttributes,
            RenderHelpers.Classes("dxbl-spin-edit", ReadOnly ? "dxbl-readonly" : null, _field.CssClass, CssClass),
            "display:inline-flex;align-items:center");

        builder.OpenElement(4, "input");
        builder.AddMultipleAttributes(5, inputEvents);
        builder.AddAttribute(6, "class", "dxbl-spin-edit-input");
        builder.AddAttribute(7, "style", "flex:1 1 auto;min-width:0");
        builder.AddAttribute(8, "type", "text");
        builder.AddAttribute(9, "inputmode", NumberType == typeof(int) || NumberType == typeof(long) || NumberType == typeof(short) ? "numeric" : "decimal");
        builder.AddAttribute(10, "autocomplete", "off");
        builder.AddAttribute(11, "placeholder", NullText);
        builder.AddAttribute(12, "readonly", ReadOnly);
        builder.AddAttribute(13, "value", ShownText());
        builder.AddAttribute(14, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, OnFocusAsync));
        builder.AddAttribute(15, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlurAsync));
        builder.AddAttribute(16, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInputAsync));
        builder.AddAttribute(17, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
        builder.AddAttribute(18, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownAsync));
        builder.CloseElement();

        if (ShowSpinButtons && !ReadOnly)
        {
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "dxbl-spin-btns");
            builder.AddAttribute(21, "style", "display:inline-flex;flex-direction:column");
            SpinButton(builder, 22, "\u25B4", "Increment", 1);
            SpinButton(builder, 28, "\u25BE", "Decrement", -1);
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void SpinButton(RenderTreeBuilder builder, int seq, string glyph, string label, int step)
    {
        builder.OpenElement(seq, "button");
        builder.AddAttribute(seq + 1, "type", "button");
        builder.AddAttribute(seq + 2, "class", "dxbl-spin-btn");
        builder.AddAttribute(seq + 3, "aria-label", label);
        builder.AddAttribute(seq + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StepAsync(step)));
        builder.AddContent(seq + 5, glyph);
        builder.CloseElement();
    }

    private Task OnFocusAsync(FocusEventArgs e)
    {
        _editing = true;
        _text = EditText();
        return RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onfocus"), e);
    }

    private async Task OnBlurAsync(FocusEventArgs e)
    {
        _editing = false;
        _text = null;
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onblur"), e);
    }

    private async Task OnInputAsync(ChangeEventArgs e)
    {
        _text = e.Value as string;
        if (BindValueMode == BindValueMode.OnInput && !ReadOnly && TryParse(_text, out var value) && InRange(value))
            await SetValueAsync(value);
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "oninput"), e);
    }

    private async Task OnChangeAsync(ChangeEventArgs e)
    {
        _text = e.Value as string;
        if (!ReadOnly && TryParse(_text, out var value)) await SetValueAsync(Clamp(value));
        await RenderHelpers.InvokeHandlerAsync(RenderHelpers.Find(AdditionalAttributes, "onchange"), e);
    }

    private Task OnKeyDownAsync(KeyboardEventArgs e) => e.Key switch
    {
        "ArrowUp" when !ReadOnly => StepAsync(1),
        "ArrowDown" when !ReadOnly => StepAsync(-1),
        _ => Task.CompletedTask,
    };

    /// <summary>
    /// The buttons and the arrow keys always step by exactly 1 in this stub. DevExpress DxSpinEdit
    /// steps by its Increment parameter, which this stub does not have.
    /// </summary>
    private async Task StepAsync(int step)
    {
        var current = Value == null ? 0m : Convert.ToDecimal(Value, CultureInfo.InvariantCulture);
        if (TryConvert(current + step, out var value))
        {
            value = Clamp(value);
            _text = _editing ? Convert.ToString(value, CultureInfo.CurrentCulture) : null;
            await SetValueAsync(value);
        }
    }

    private bool TryParse(string text, out T value)
    {
        value = default;
        if (string.IsNullOrWhiteSpace(text)) return Nullable.GetUnderlyingType(typeof(T)) != null;
        var format = CultureInfo.CurrentCulture.NumberFormat;
        // Keep only what can belong to the number (masks and formats add units or currency symbols).
        var number = new string(text.Where(c => char.IsDigit(c) || format.NumberDecimalSeparator.Contains(c) || c == '-' || c == '+').ToArray());
        return decimal.TryParse(number, NumberStyles.Number, CultureInfo.CurrentCulture, out var parsed) && TryConvert(parsed, out value);
    }

    private static bool TryConvert(decimal number, out T value)
    {
        try
        {
            value = (T)Convert.ChangeType(number, NumberType, CultureInfo.InvariantCulture);
            return true;
        }
        catch (Exception ex) when (ex is InvalidCastException or OverflowException or FormatException)
        {
            value = default;
            return false;
        }
    }

    private bool InRange(T value) => value == null
        || (!HasMin || Comparer<T>.Default.Compare(value, MinValue) >= 0) && (!HasMax || Comparer<T>.Default.Compare(value, MaxValue) <= 0);

    private T Clamp(T value)
    {
        if (value == null) return value;
        if (HasMin && Comparer<T>.Default.Compare(value, MinValue) < 0) return MinValue;
        if (HasMax && Comparer<T>.Default.Compare(value, MaxValue) > 0) return MaxValue;
        return value;
    }

    private async Task SetValueAsync(T value)
    {
        if (EqualityComparer<T>.Default.Equals(value, Value)) return;
        await ValueChanged.InvokeAsync(value);
        _field.NotifyChanged();
    }
}
