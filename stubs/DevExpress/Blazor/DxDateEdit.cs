// Stand-in for the DevExpress DxDateEdit<T> component, written from the app's callers (T is DateTime or
// DateOnly? there). A text box showing Date in DisplayFormat (the culture's short date by default) with
// NullText as placeholder, and a drop-down month view. Typed text is parsed (DisplayFormat first, then
// the culture's formats; empty text clears a nullable date) when the box loses focus; dates after
// MaxDate are refused. A new date raises DateChanged.
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxDateEdit<T> : EditorBase
{
    private bool _open;
    private string _typed;

    [Parameter] public T Date { get; set; }
    [Parameter] public EventCallback<T> DateChanged { get; set; }
    [Parameter] public Expression<Func<T>> DateExpression { get; set; }
    [Parameter] public string DisplayFormat { get; set; }
    /// <summary>
    /// Only an upper bound exists. The library's date edit also has MinDate; this stub has no such
    /// parameter, so no early date is ever refused.
    /// </summary>
    [Parameter] public DateTime MaxDate { get; set; } = DateTime.MaxValue;
    [Parameter] public string NullText { get; set; }

    protected override void OnParametersSet() => UpdateField(DateExpression);

    private string Format => string.IsNullOrEmpty(DisplayFormat) ? "d" : DisplayFormat;

    private string DisplayText()
    {
        var date = DateValue<T>.ToDateTime(Date);
        // default(DateTime) is shown as empty, like an unset date.
        return date == null || date.Value == default ? null : RenderHelpers.Format(date.Value, Format);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-date-edit", _open ? "dxbl-date-edit-open" : null, _field.CssClass, CssClass),
            RenderHelpers.Styles("position:relative;display:inline-block", _open ? "z-index:1001" : null));

        if (_open)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "dxbl-date-edit-backdrop");
            builder.AddAttribute(6, "style", "position:fixed;inset:0;z-index:0");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = false));
            builder.CloseElement();
        }

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "dxbl-date-edit-box");
        builder.AddAttribute(10, "style", "position:relative;z-index:1;display:flex;align-items:center");
        builder.OpenElement(11, "input");
        builder.AddAttribute(12, "class", "dxbl-date-edit-input");
        builder.AddAttribute(13, "style", "flex:1 1 auto;min-width:0");
        builder.AddAttribute(14, "type", "text");
        builder.AddAttribute(15, "autocomplete", "off");
        builder.AddAttribute(16, "placeholder", NullText);
        builder.AddAttribute(17, "value", _typed ?? DisplayText());
        builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnTextChangedAsync));
        builder.AddAttribute(19, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => { if (e.Key == "Escape") _open = false; }));
        builder.CloseElement();
        // This button only toggles the drop-down. There is no clear button, unlike the library's
        // date edit with its ClearButtonDisplayMode. A nullable date is cleared only by emptying
        // the text, and for a non-nullable T empty text is rejected and redrawn.
        builder.OpenElement(20, "button");
        builder.AddAttribute(21, "type", "button");
        builder.AddAttribute(22, "class", "dxbl-edit-btn dxbl-date-edit-dropdown-btn");
        builder.AddAttribute(23, "tabindex", "-1");
        builder.AddAttribute(24, "aria-label", "Open calendar");
        builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = !_open));
        builder.AddContent(26, "\u25BE");
        builder.CloseElement();
        builder.CloseElement();

        if (_open)
        {
            var selected = DateValue<T>.ToDateTime(Date);
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "dxbl-date-edit-dropdown");
            builder.AddAttribute(29, "style", "position:absolute;top:100%;left:0;z-index:2;padding:.5rem;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.25rem;box-shadow:0 .25rem .5rem rgba(0,0,0,.15)");
            builder.OpenComponent<CalendarView>(30);
            builder.AddComponentParameter(31, nameof(CalendarView.Selected), selected == default(DateTime) ? null : selected);
            builder.AddComponentParameter(32, nameof(CalendarView.Max), MaxDate == DateTime.MaxValue ? null : MaxDate);
            builder.AddComponentParameter(33, nameof(CalendarView.OnPick), EventCallback.Factory.Create<DateTime>(this, OnPickAsync));
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private async Task OnPickAsync(DateTime date)
    {
        _open = false;
        var current = DateValue<T>.ToDateTime(Date);
        await SetDateAsync(current == null ? date : date.Date + current.Value.TimeOfDay);
        StateHasChanged();
    }

    private async Task OnTextChangedAsync(ChangeEventArgs e)
    {
        var typed = e.Value as string;
        var text = typed?.Trim();
        DateTime? date;
        var culture = CultureInfo.CurrentCulture;
        if (string.IsNullOrEmpty(text) && Nullable.GetUnderlyingType(typeof(T)) != null) date = null;
        else if (DateTime.TryParseExact(text, Format, culture, DateTimeStyles.AllowWhiteSpaces, out var parsed)
                 || DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out parsed)) date = parsed;
        else { await ShowDateAgainAsync(typed); return; }

        if (date != null && date.Value.Date > MaxDate.Date) { await ShowDateAgainAsync(typed); return; }
        if (!await SetDateAsync(date)) await ShowDateAgainAsync(typed);
    }

    /// <summary>
    /// Replaces text the user typed by the formatted date. The input's rendered value has not changed,
    /// so it is first rendered as the typed text and then as the date, which makes Blazor update it.
    /// </summary>
    private async Task ShowDateAgainAsync(string typed)
    {
        _typed = typed ?? string.Empty;
        StateHasChanged();
        await Task.Yield();
        _typed = null;
        StateHasChanged();
    }

    private async Task<bool> SetDateAsync(DateTime? date)
    {
        var value = DateValue<T>.FromDateTime(date);
        if (EqualityComparer<T>.Default.Equals(value, Date)) return false;
        await DateChanged.InvokeAsync(value);
        _field.NotifyChanged();
        return true;
    }
}
