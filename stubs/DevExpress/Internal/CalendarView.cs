// Stand-in plumbing: the month view shared by DxCalendar and the drop-down of DxDateEdit: a header with
// the month and previous/next buttons over a six-week grid of days (weeks start on the current culture's
// first day of week). Clicking a day raises OnPick; days after Max cannot be picked. The previous/next buttons
// raise OnMonthChanged with the first day of the month they show.
// Written for the stand-in; not DevExpress code.
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor.Internal;

internal sealed class CalendarView : ComponentBase
{
    private DateTime _month;
    private DateTime? _lastSelected;
    private bool _initialized;

    [Parameter] public DateTime? Selected { get; set; }
    [Parameter] public DateTime? Max { get; set; }
    [Parameter] public string HeaderCssClass { get; set; }
    [Parameter] public EventCallback<DateTime> OnPick { get; set; }
    [Parameter] public EventCallback<DateTime> OnMonthChanged { get; set; }

    protected override void OnParametersSet()
    {
        // Show the selected date's month whenever the selection changes.
        if (!_initialized || Selected?.Date != _lastSelected?.Date)
        {
            var shown = Selected ?? DateTime.Today;
            _month = new DateTime(shown.Year, shown.Month, 1);
            _lastSelected = Selected;
            _initialized = true;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var culture = CultureInfo.CurrentCulture;
        var format = culture.DateTimeFormat;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dxbl-calendar-view");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", RenderHelpers.Classes("dxbl-calendar-header", HeaderCssClass));
        builder.AddAttribute(4, "style", "display:flex;align-items:center;justify-content:space-between;gap:.5rem");
        NavButton(builder, 5, "\u2039", "Previous month", -1);
        // The title is plain text with no click handler, so it never switches to a year or decade
        // view as the header of DevExpress's DxCalendar does; the previous and next buttons can
        // only step one month at a time.
        builder.OpenElement(11, "span");
        builder.AddAttribute(12, "class", "dxbl-calendar-header-title");
        builder.AddContent(13, _month.ToString("MMMM yyyy", culture));
        builder.CloseElement();
        NavButton(builder, 14, "\u203A", "Next month", 1);
        builder.CloseElement();

        builder.OpenElement(20, "table");
        builder.AddAttribute(21, "class", "dxbl-calendar-content");
        builder.AddAttribute(22, "role", "grid");
        builder.AddAttribute(23, "style", "border-collapse:collapse;text-align:center");

        builder.OpenElement(24, "thead");
        builder.OpenElement(25, "tr");
        for (var i = 0; i < 7; i++)
        {
            var day = (DayOfWeek)(((int)format.FirstDayOfWeek + i) % 7);
            builder.OpenElement(26, "th");
            builder.AddAttribute(27, "class", "dxbl-calendar-day-name");
            builder.AddContent(28, format.GetShortestDayName(day));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        var offset = ((int)_month.DayOfWeek - (int)format.FirstDayOfWeek + 7) % 7;
        var first = _month.AddDays(-offset);
        builder.OpenElement(30, "tbody");
        for (var week = 0; week < 6; week++)
        {
            builder.OpenElement(31, "tr");
            for (var i = 0; i < 7; i++)
            {
                var date = first.AddDays(week * 7 + i);
                var selected = Selected?.Date == date;
                var disabled = Max != null && date > Max.Value.Date;
                builder.OpenElement(32, "td");
                builder.AddAttribute(33, "class", RenderHelpers.Classes("dxbl-calendar-day",
                    date.Month != _month.Month ? "dxbl-calendar-other-month" : null,
                    date == DateTime.Today ? "dxbl-calendar-today" : null,
                    selected ? "dxbl-calendar-selected-item" : null,
                    disabled ? "dxbl-disabled" : null));
                builder.AddAttribute(34, "role", "gridcell");
                builder.AddAttribute(35, "aria-selected", selected ? "true" : "false");
                builder.AddAttribute(36, "style", RenderHelpers.Styles("padding:.25rem .4rem",
                    disabled ? "opacity:.35;cursor:default" : "cursor:pointer",
                    date.Month != _month.Month ? "opacity:.55" : null,
                    selected ? "background:rgba(13,110,253,.85);color:#fff;border-radius:.25rem" : null,
                    date == DateTime.Today && !selected ? "font-weight:700" : null));
                if (!disabled)
                    builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPick.InvokeAsync(date)));
                builder.AddContent(38, date.Day);
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void NavButton(RenderTreeBuilder builder, int seq, string glyph, string label, int months)
    {
        builder.OpenElement(seq, "button");
        builder.AddAttribute(seq + 1, "type", "button");
        builder.AddAttribute(seq + 2, "class", "dxbl-calendar-nav-btn");
        builder.AddAttribute(seq + 3, "aria-label", label);
        builder.AddAttribute(seq + 4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
        {
            _month = _month.AddMonths(months);
            return OnMonthChanged.InvokeAsync(_month);
        }));
        builder.AddContent(seq + 5, glyph);
        builder.CloseElement();
    }
}
