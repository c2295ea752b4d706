/*
 * Renders a time sheet administration header inside the shared ViewLayout: a Today button, a date
 * range changer and a search box with a filter button. The only navigation state is _currentDate.
 * The Today and caret buttons change it, and each render recomputes the shown range from the
 * Monday of its week. The search text lives in SearchStringText. The DevExpress text box writes it
 * back on every keystroke, and it enables or disables the magnifier button inside the box.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Pages.HRPages;

public class TimeSheetAdministration : ComponentBase
{
    /// <summary>
    /// Starts at today and keeps whatever weekday navigation lands on; only the label snaps it to
    /// Monday.
    /// </summary>
    private DateTime _currentDate = DateTime.Today;
    /// <summary>
    /// Serves as both the step for the caret buttons and the span of the date label, so one change
    /// moves both. With 14, each click moves two weeks and the label covers Monday through the
    /// Sunday 13 days later.
    /// </summary>
    private const int Days = 14;

    /// <summary>
    /// Bound two-way to the text box through its Text and TextChanged parameters, so the component
    /// and this field stay in step.
    /// </summary>
    public string SearchStringText = string.Empty;

    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    private void OnToday()
    {
        // Asks for a re-render so the date label recomputes from the new date.
        _currentDate = DateTime.Today;
        StateHasChanged();
    }

    private void OnChangeDate(bool isNext)
    {
        // Moves by a whole period in either direction, for example from Wednesday 10 January
        // forward to Wednesday 24 January. Because the weekday is kept, the Monday-based label
        // shifts by exactly 14 days.
        _currentDate = _currentDate.AddDays(isNext ? Days : -Days);
        StateHasChanged();
    }

    private DateTime StartOfWeek()
    {
        // StartOfWeek comes from DorlaBex.Shared.Extensions; the label depends on it snapping to
        // Monday, so a date already on Monday should stay unchanged.
        return _currentDate.StartOfWeek(DayOfWeek.Monday);
    }

    public void OnSearchEmployeeOrEntryClick()
    {
    }

    /// <summary>
    /// The sequence numbers are fixed literals that continue through the nested fragments. Each
    /// must stay unique and tied to its source position so Blazor's render diffing can match
    /// elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ViewLayout>(0);
        builder.AddComponentParameter(1, "OffsetY", (double?)5);
        builder.AddComponentParameter(2, "ViewHeaderInline", true);
        builder.AddComponentParameter(3, "ViewHeadline", (string)Localizer["TimeSheetAdministration"]);
        builder.AddAttribute(4, "ViewActions", (RenderFragment)(actionsBuilder =>
        {
            actionsBuilder.OpenElement(5, "div");
            actionsBuilder.AddAttribute(6, "class", "pdm-view-actions");

            actionsBuilder.OpenComponent<DxButton>(7);
            actionsBuilder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnToday));
            actionsBuilder.AddComponentParameter(9, "RenderStyle", ButtonRenderStyle.Secondary);
            actionsBuilder.AddComponentParameter(10, "RenderStyleMode", ButtonRenderStyleMode.Contained);
            actionsBuilder.AddComponentParameter(11, "Text", (string)Localizer["Today"]);
            actionsBuilder.CloseComponent();
            // Markup whitespace keeps the spacing between inline buttons that the markup would
            // otherwise produce.
            actionsBuilder.AddMarkupContent(12, "\r\n\r\n\t\t\t");

            actionsBuilder.OpenElement(13, "div");
            actionsBuilder.AddAttribute(14, "class", "pdm-scheduler-date-changer");

            actionsBuilder.OpenComponent<DxButton>(15);
            // The lambda captures the direction, so the left caret always steps back one period.
            actionsBuilder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeDate(false)));
            actionsBuilder.AddComponentParameter(17, "CssClass", "pdm-icon-only-btn pdm-date-btn");
            actionsBuilder.AddComponentParameter(18, "IconCssClass", "ph-thin ph-caret-left");
            actionsBuilder.CloseComponent();
            actionsBuilder.AddMarkupContent(19, "\r\n\r\n\t\t\t\t");

            actionsBuilder.OpenComponent<DxButton>(20);
            actionsBuilder.AddComponentParameter(21, "CssClass", "pdm-btn-clear pdm-date-btn");
            // This middle button has no Click, so it only shows the range; the context argument of
            // the child content is not used.
            actionsBuilder.AddAttribute(22, "ChildContent", (RenderFragment<RenderFragment>)(context => contentBuilder =>
            {
                contentBuilder.OpenElement(23, "div");
                contentBuilder.AddAttribute(24, "class", "pdm-date-btn-text");
                // Both ends are taken from the Monday of the week holding _currentDate, and the
                // label spans the Days calendar days shown. For example, a Wednesday 10 January in
                // a year where that week starts Monday 8 January shows "08. January - 21. January".
                // Month names follow the current culture.
                contentBuilder.AddContent(25, StartOfWeek().ToString("dd. MMMM") + " - " + StartOfWeek().AddDays(Days - 1).ToString("dd. MMMM"));
                contentBuilder.CloseElement();
            }));
            actionsBuilder.CloseComponent();
            actionsBuilder.AddMarkupContent(26, "\r\n\r\n\t\t\t\t");

            actionsBuilder.OpenComponent<DxButton>(27);
            // The right caret always steps forward one period.
            actionsBuilder.AddComponentParameter(28, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeDate(true)));
            actionsBuilder.AddComponentParameter(29, "CssClass", "pdm-icon-only-btn pdm-date-btn");
            actionsBuilder.AddComponentParameter(30, "IconCssClass", "ph-thin ph-caret-right");
            actionsBuilder.CloseComponent();

            actionsBuilder.CloseElement();
            actionsBuilder.AddMarkupContent(31, "\r\n\r\n\t\t\t");

            actionsBuilder.OpenComponent<DxTextBox>(32);
            // OnInput pushes each keystroke into SearchStringText, so the magnifier's Enabled
            // state updates while typing instead of on blur.
            actionsBuilder.AddComponentParameter(33, "BindValueMode", BindValueMode.OnInput);
            actionsBuilder.AddComponentParameter(34, "CssClass", "pdm-search-field-dark");
            actionsBuilder.AddComponentParameter(35, "NullText", (string)Localizer["SearchEmployeeOrEntry"]);
            actionsBuilder.AddComponentParameter(36, "Text", SearchStringText);
            actionsBuilder.AddComponentParameter(37, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => SearchStringText = value));
            // Gives the text box an expression naming the bound field.
            actionsBuilder.AddComponentParameter(38, "TextExpression", (Expression<Func<string>>)(() => SearchStringText));
            actionsBuilder.AddAttribute(39, "Buttons", (RenderFragment)(buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<DxEditorButton>(40);
                buttonsBuilder.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnSearchEmployeeOrEntryClick));
                buttonsBuilder.AddComponentParameter(42, "CssClass", "pdm-search-btn");
                // Disabled while the search text is null or empty, and enabled as soon as one
                // character is typed.
                buttonsBuilder.AddComponentParameter(43, "Enabled", !string.IsNullOrEmpty(SearchStringText));
                buttonsBuilder.AddComponentParameter(44, "IconCssClass", "ph-thin ph-magnifying-glass");
                buttonsBuilder.CloseComponent();
            }));
            actionsBuilder.CloseComponent();
            actionsBuilder.AddMarkupContent(45, "\r\n\r\n\t\t\t");

            actionsBuilder.OpenComponent<DxButton>(46);
            actionsBuilder.AddComponentParameter(47, "CssClass", "pdm-filter-btn");
            actionsBuilder.AddComponentParameter(48, "IconCssClass", "ph-thin ph-funnel pdm-filter-btn-icon");
            actionsBuilder.AddComponentParameter(49, "RenderStyle", ButtonRenderStyle.Secondary);
            actionsBuilder.CloseComponent();

            actionsBuilder.CloseElement();
        }));
        builder.AddAttribute(50, "ViewBody", (RenderFragment)(bodyBuilder =>
        {
        }));
        builder.CloseComponent();
    }
}
