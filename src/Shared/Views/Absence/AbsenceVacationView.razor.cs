/*
 * Blazor component that renders a ViewLayout with empty actions and a body holding an empty
 * scrollable div; its handlers only store the chosen scheduler view type and start date.
 */
using DevExpress.Blazor;
using Ganss.Xss;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Shared.Views.Absence;

public class AbsenceVacationView : ComponentBase
{
    private SchedulerViewType _activeType = SchedulerViewType.Timeline;

    [Inject]
    private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = default!;

    private readonly HtmlSanitizer _sanitizer = new HtmlSanitizer();
    
    private DxSchedulerTimeSpanRange _workTime;

    private DxSchedulerTimeSpanRange VisibleTime;
    
    /// <summary>
    /// Formatted once at construction as a CSS custom property, e.g. --current-time: "09:05", and
    /// not refreshed.
    /// </summary>
    private string _currentTime = $"--current-time: \"{DateTime.Now:HH:mm}\"";
    
    public DateTime CurrentDate = DateTime.Today;
    
    private readonly DxSchedulerDataStorage _dataStorage = new DxSchedulerDataStorage()
    {
        AppointmentsSource = null
    };
    
    /// <summary>
    /// Contains no await, so the returned task is already complete.
    /// </summary>
    public async Task OnActiveViewTypeChanged(SchedulerViewType newView)
    {
        _activeType = newView;
    }

    public async Task OnStartDateChanged(DateTime newStartDate)
    {
        CurrentDate = newStartDate;
    }

    /// <summary>
    /// Gives the label colour as an "R, G, B" triple for CSS rgb(); a null label yields a fixed
    /// fallback triple.
    /// </summary>
    static string GetRgb(DxSchedulerAppointmentLabelItem? label) =>
        label != null ? $"{label.Color.R}, {label.Color.G}, {label.Color.B}" : "121, 126, 139";

    
    private string SanitizeHtml(string html)
    {
        Console.WriteLine(html);
        return _sanitizer.Sanitize(html);
    }

    /// <summary>
    /// Sequence numbers 0 to 3 stay fixed per source position, which Blazor's diffing relies on;
    /// AddMarkupContent inserts the string as raw markup.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ViewLayout>(0);
        builder.AddAttribute(1, "ViewActions", new RenderFragment(actionsBuilder => { }));
        builder.AddAttribute(2, "ViewBody", new RenderFragment(bodyBuilder =>
        {
            bodyBuilder.AddMarkupContent(3, "<div class=\"pdm-scrollable\" style=\"--offset-y: 3rem;\"></div>");
        }));
        builder.CloseComponent();
    }
}
