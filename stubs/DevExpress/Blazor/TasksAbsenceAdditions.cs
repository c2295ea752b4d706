// Stand-in additions for the DevExpress members the Tasks and Absence areas call and the shared stand-in
// does not offer yet: DxMemo, DxSpinEdit<T>, DxDateEdit<T>, DxCheckBox<T> (the shared FilterMenu the task
// pages use) and the scheduler types AbsenceVacationView names. Written from those callers only (plain
// inputs bound to their value); not DevExpress code.
// Drop a class here once the shared stand-in brings its own.
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxMemo : ComponentBase
{
    private EditorField _field;

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public string CssClass { get; set; }
    [Parameter] public string NullText { get; set; }
    [Parameter] public MemoResizeMode ResizeMode { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet() => _field.Update(EditContext, TextExpression);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "textarea");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", $"dxbl-memo {CssClass} {_field.CssClass}".Trim());
        builder.AddAttribute(3, "placeholder", NullText);
        builder.AddAttribute(4, "value", Text);
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
        {
            await TextChanged.InvokeAsync(e.Value as string);
            _field.NotifyChanged();
        }));
        builder.CloseElement();
    }
}

public class DxSpinEdit<T> : ComponentBase
{
    private EditorField _field;

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public BindValueMode BindValueMode { get; set; }
    [Parameter] public string CssClass { get; set; }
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
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet() => _field.Update(EditContext, ValueExpression);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", $"dxbl-spin-edit {CssClass} {_field.CssClass}".Trim());
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "number");
        builder.AddAttribute(5, "placeholder", NullText);
        builder.AddAttribute(6, "readonly", ReadOnly);
        builder.AddAttribute(7, "value", Convert.ToString(Value, CultureInfo.InvariantCulture));
        builder.AddAttribute(8, BindValueMode == BindValueMode.OnInput ? "oninput" : "onchange",
            EventCallback.Factory.Create<ChangeEventArgs>(this, OnEditAsync));
        builder.CloseElement();
        builder.CloseElement();
    }

    private async Task OnEditAsync(ChangeEventArgs e)
    {
        if (ReadOnly) return;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        var text = e.Value as string;
        T value;
        try { value = string.IsNullOrEmpty(text) ? default : (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture); }
        catch (FormatException) { return; }
        await ValueChanged.InvokeAsync(value);
        _field.NotifyChanged();
    }
}

public class DxDateEdit<T> : ComponentBase
{
    private EditorField _field;

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public string CssClass { get; set; }
    [Parameter] public T Date { get; set; }
    [Parameter] public EventCallback<T> DateChanged { get; set; }
    [Parameter] public Expression<Func<T>> DateExpression { get; set; }
    [Parameter] public string DisplayFormat { get; set; }
    [Parameter] public DateTime MaxDate { get; set; } = DateTime.MaxValue;
    [Parameter] public string NullText { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet() => _field.Update(EditContext, DateExpression);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", $"dxbl-date-edit {CssClass} {_field.CssClass}".Trim());
        builder.AddAttribute(3, "type", "date");
        builder.AddAttribute(4, "placeholder", NullText);
        builder.AddAttribute(5, "max", MaxDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        builder.AddAttribute(6, "value", Date switch
        {
            DateTime d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            DateOnly d => d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            _ => null
        });
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnEditAsync));
        builder.CloseElement();
    }

    private async Task OnEditAsync(ChangeEventArgs e)
    {
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        object value = null;
        if (DateTime.TryParse(e.Value as string, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            value = type == typeof(DateOnly) ? DateOnly.FromDateTime(date) : date;
        await DateChanged.InvokeAsync(value is T typed ? typed : default);
        _field.NotifyChanged();
    }
}

public class DxCheckBox<T> : ComponentBase
{
    private EditorField _field;

    [CascadingParameter] private EditContext EditContext { get; set; }

    [Parameter] public T Checked { get; set; }
    [Parameter] public EventCallback<T> CheckedChanged { get; set; }
    [Parameter] public Expression<Func<T>> CheckedExpression { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet() => _field.Update(EditContext, CheckedExpression);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "label");
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", $"dxbl-checkbox {CssClass} {_field.CssClass}".Trim());
        builder.OpenElement(3, "input");
        builder.AddAttribute(4, "type", "checkbox");
        builder.AddAttribute(5, "checked", Checked is true);
        builder.AddAttribute(6, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, async e =>
        {
            if (e.Value is bool value && value is T typed) await CheckedChanged.InvokeAsync(typed);
            _field.NotifyChanged();
        }));
        builder.CloseElement();
        builder.AddContent(7, ChildContent);
        builder.CloseElement();
    }
}

public enum SchedulerViewType
{
    Day,
    WorkWeek,
    Week,
    Month,
    Timeline
}

public class DxSchedulerTimeSpanRange
{
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
}

public class DxSchedulerDataStorage
{
    public System.Collections.IEnumerable AppointmentsSource { get; set; }
}

public class DxSchedulerAppointmentLabelItem
{
    public System.Drawing.Color Color { get; set; }
}
