// Stand-in for the DevExpress scheduler view components, written from the app's callers: each renders nothing
// itself; it registers with the DxScheduler around it, which shows its active view's range with the view's
// settings and templates.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    /// <summary>What the scheduler needs from a view (internal).</summary>
    internal interface ISchedulerView
    {
        SchedulerViewType ViewType { get; }
        string CssClass { get; }
        /// <summary>Days of a day-columns view, or months of the month view.</summary>
        int Count { get; }
        bool WorkOnly { get; }
        DxSchedulerTimeSpanRange VisibleTime { get; }
        DxSchedulerTimeSpanRange WorkTime { get; }
        bool ShowTimeIndicator { get; }
        RenderFragment<SchedulerDateHeaderCellInfo> DateHeaderCellTemplate { get; }
        RenderFragment<SchedulerAppointmentView> HorizontalAppointmentTemplate { get; }
        RenderFragment<SchedulerAppointmentView> VerticalAppointmentTemplate { get; }
        RenderFragment<SchedulerDayOfWeekHeaderCellInfo> DayOfWeekHeaderCellTemplate { get; }
    }

    /// <summary>Registration of a view with its scheduler (internal).</summary>
    internal static class SchedulerViewRegistration
    {
        public static void Register(DxScheduler scheduler, ISchedulerView view, string name)
        {
            if (scheduler == null)
                throw new InvalidOperationException($"{name} must be placed in the ChildContent of a {nameof(DxScheduler)}.");
            scheduler.AddView(view);
        }
    }

    public class DxSchedulerDayView : ComponentBase, ISchedulerView, IDisposable
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string CssClass { get; set; }
        [Parameter] public int DayCount { get; set; } = 1;
        /// <summary>Shows only the work time rows.</summary>
        [Parameter] public bool ShowWorkTimeOnly { get; set; }
        [Parameter] public SchedulerTimeIndicatorVisibility TimeIndicatorVisibility { get; set; } = SchedulerTimeIndicatorVisibility.Visible;
        [Parameter] public DxSchedulerTimeSpanRange VisibleTime { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange WorkTime { get; set; }
        [Parameter] public RenderFragment<SchedulerDateHeaderCellInfo> DateHeaderCellTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> HorizontalAppointmentTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> VerticalAppointmentTemplate { get; set; }

        SchedulerViewType ISchedulerView.ViewType => SchedulerViewType.Day;
        int ISchedulerView.Count => Math.Max(1, DayCount);
        bool ISchedulerView.WorkOnly => ShowWorkTimeOnly;
        bool ISchedulerView.ShowTimeIndicator => TimeIndicatorVisibility == SchedulerTimeIndicatorVisibility.Visible;
        RenderFragment<SchedulerDayOfWeekHeaderCellInfo> ISchedulerView.DayOfWeekHeaderCellTemplate => null;

        protected override void OnInitialized() => SchedulerViewRegistration.Register(OwnerScheduler, this, nameof(DxSchedulerDayView));
        protected override bool ShouldRender() => false;
        public void Dispose() => OwnerScheduler?.RemoveView(this);
    }

    public class DxSchedulerWorkWeekView : ComponentBase, ISchedulerView, IDisposable
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string CssClass { get; set; }
        /// <summary>Shows only the work time rows.</summary>
        [Parameter] public bool ShowWorkTimeOnly { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange VisibleTime { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange WorkTime { get; set; }
        [Parameter] public RenderFragment<SchedulerDateHeaderCellInfo> DateHeaderCellTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> HorizontalAppointmentTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> VerticalAppointmentTemplate { get; set; }

        SchedulerViewType ISchedulerView.ViewType => SchedulerViewType.WorkWeek;
        int ISchedulerView.Count => 7;
        bool ISchedulerView.WorkOnly => ShowWorkTimeOnly;
        bool ISchedulerView.ShowTimeIndicator => true;
        RenderFragment<SchedulerDayOfWeekHeaderCellInfo> ISchedulerView.DayOfWeekHeaderCellTemplate => null;

        protected override void OnInitialized() => SchedulerViewRegistration.Register(OwnerScheduler, this, nameof(DxSchedulerWorkWeekView));
        protected override bool ShouldRender() => false;
        public void Dispose() => OwnerScheduler?.RemoveView(this);
    }

    public class DxSchedulerWeekView : ComponentBase, ISchedulerView, IDisposable
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string CssClass { get; set; }
        /// <summary>Shows only the work time rows.</summary>
        [Parameter] public bool ShowWorkTimeOnly { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange VisibleTime { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange WorkTime { get; set; }
        [Parameter] public RenderFragment<SchedulerDateHeaderCellInfo> DateHeaderCellTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> HorizontalAppointmentTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> VerticalAppointmentTemplate { get; set; }

        SchedulerViewType ISchedulerView.ViewType => SchedulerViewType.Week;
        int ISchedulerView.Count => 7;
        bool ISchedulerView.WorkOnly => ShowWorkTimeOnly;
        bool ISchedulerView.ShowTimeIndicator => true;
        RenderFragment<SchedulerDayOfWeekHeaderCellInfo> ISchedulerView.DayOfWeekHeaderCellTemplate => null;

        protected override void OnInitialized() => SchedulerViewRegistration.Register(OwnerScheduler, this, nameof(DxSchedulerWeekView));
        protected override bool ShouldRender() => false;
        public void Dispose() => OwnerScheduler?.RemoveView(this);
    }

    public class DxSchedulerMonthView : ComponentBase, ISchedulerView, IDisposable
    {
        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string CssClass { get; set; }
        [Parameter] public int MonthCount { get; set; } = 1;
        /// <summary>Shows only the work days (Monday to Friday).</summary>
        [Parameter] public bool ShowWorkDaysOnly { get; set; }
        [Parameter] public RenderFragment<SchedulerDayOfWeekHeaderCellInfo> DayOfWeekHeaderCellTemplate { get; set; }

        SchedulerViewType ISchedulerView.ViewType => SchedulerViewType.Month;
        int ISchedulerView.Count => Math.Max(1, MonthCount);
        bool ISchedulerView.WorkOnly => ShowWorkDaysOnly;
        DxSchedulerTimeSpanRange ISchedulerView.VisibleTime => null;
        DxSchedulerTimeSpanRange ISchedulerView.WorkTime => null;
        bool ISchedulerView.ShowTimeIndicator => false;
        RenderFragment<SchedulerDateHeaderCellInfo> ISchedulerView.DateHeaderCellTemplate => null;
        RenderFragment<SchedulerAppointmentView> ISchedulerView.HorizontalAppointmentTemplate => null;
        RenderFragment<SchedulerAppointmentView> ISchedulerView.VerticalAppointmentTemplate => null;

        protected override void OnInitialized() => SchedulerViewRegistration.Register(OwnerScheduler, this, nameof(DxSchedulerMonthView));
        protected override bool ShouldRender() => false;
        public void Dispose() => OwnerScheduler?.RemoveView(this);
    }
}
