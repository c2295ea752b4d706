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

    /// <summary>
    /// What every view shares (stand-in plumbing, not DevExpress API): the scheduler around it, which it joins
    /// when initialized and leaves when disposed; a view renders nothing itself. Each view is an ISchedulerView.
    /// </summary>
    public abstract class SchedulerViewBase : ComponentBase, IDisposable
    {
        private protected SchedulerViewBase() { }

        [CascadingParameter] DxScheduler OwnerScheduler { get; set; }

        [Parameter] public string CssClass { get; set; }

        ISchedulerView View => (ISchedulerView)this;

        protected override void OnInitialized()
        {
            if (OwnerScheduler == null)
                throw new InvalidOperationException($"{GetType().Name} must be placed in the ChildContent of a {nameof(DxScheduler)}.");
            OwnerScheduler.AddView(View);
        }

        protected override bool ShouldRender() => false;
        public void Dispose() => OwnerScheduler?.RemoveView(View);
    }

    /// <summary>What the day, work-week and week views share (stand-in plumbing): day columns of time rows.</summary>
    public abstract class SchedulerDayColumnsViewBase : SchedulerViewBase, ISchedulerView
    {
        readonly SchedulerViewType _viewType;

        private protected SchedulerDayColumnsViewBase(SchedulerViewType viewType) => _viewType = viewType;

        /// <summary>Shows only the work time rows.</summary>
        [Parameter] public bool ShowWorkTimeOnly { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange VisibleTime { get; set; }
        [Parameter] public DxSchedulerTimeSpanRange WorkTime { get; set; }
        [Parameter] public RenderFragment<SchedulerDateHeaderCellInfo> DateHeaderCellTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> HorizontalAppointmentTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentView> VerticalAppointmentTemplate { get; set; }

        private protected virtual int DayColumnCount => 7;
        private protected virtual bool TimeIndicatorShown => true;

        SchedulerViewType ISchedulerView.ViewType => _viewType;
        int ISchedulerView.Count => DayColumnCount;
        bool ISchedulerView.WorkOnly => ShowWorkTimeOnly;
        bool ISchedulerView.ShowTimeIndicator => TimeIndicatorShown;
        RenderFragment<SchedulerDayOfWeekHeaderCellInfo> ISchedulerView.DayOfWeekHeaderCellTemplate => null;
    }

    public class DxSchedulerDayView : SchedulerDayColumnsViewBase
    {
        public DxSchedulerDayView() : base(SchedulerViewType.Day) { }

        [Parameter] public int DayCount { get; set; } = 1;
        [Parameter] public SchedulerTimeIndicatorVisibility TimeIndicatorVisibility { get; set; } = SchedulerTimeIndicatorVisibility.Visible;

        private protected override int DayColumnCount => Math.Max(1, DayCount);
        private protected override bool TimeIndicatorShown => TimeIndicatorVisibility == SchedulerTimeIndicatorVisibility.Visible;
    }

    public class DxSchedulerWorkWeekView : SchedulerDayColumnsViewBase
    {
        public DxSchedulerWorkWeekView() : base(SchedulerViewType.WorkWeek) { }
    }

    public class DxSchedulerWeekView : SchedulerDayColumnsViewBase
    {
        public DxSchedulerWeekView() : base(SchedulerViewType.Week) { }
    }

    public class DxSchedulerMonthView : SchedulerViewBase, ISchedulerView
    {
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
    }
}
