// Stand-in for the DevExpress DxCalendar<T> component, written from the app's callers (T is DateTime there).
// A month view; clicking a day sets Value and raises ValueChanged, moving to another month raises VisibleDateChanged
// with its first day. HeaderCssClass styles the month header.
using System.Linq.Expressions;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxCalendar<T> : EditorBase
{
    [Parameter] public string HeaderCssClass { get; set; }
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }
    [Parameter] public EventCallback<DateTime> VisibleDateChanged { get; set; }

    protected override void OnParametersSet() => UpdateField(ValueExpression);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-calendar", _field.CssClass, CssClass), "display:inline-block");
        builder.OpenComponent<CalendarView>(4);
        builder.AddComponentParameter(5, nameof(CalendarView.Selected), DateValue<T>.ToDateTime(Value));
        builder.AddComponentParameter(6, nameof(CalendarView.HeaderCssClass), HeaderCssClass);
        builder.AddComponentParameter(7, nameof(CalendarView.OnPick), EventCallback.Factory.Create<DateTime>(this, OnPickAsync));
        builder.AddComponentParameter(8, nameof(CalendarView.OnMonthChanged), VisibleDateChanged);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private async Task OnPickAsync(DateTime date)
    {
        var current = DateValue<T>.ToDateTime(Value);
        // A DateTime value keeps its time of day.
        var picked = current == null ? date : date.Date + current.Value.TimeOfDay;
        await ValueChanged.InvokeAsync(DateValue<T>.FromDateTime(picked));
        _field.NotifyChanged();
    }
}
