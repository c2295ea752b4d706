// Stand-in renderer of the DevExpress DxScheduler, written from the app's callers: the navigation bar, the active
// view's days (a table of time slots per day, or month weeks), the appointment tooltip and the edit form
// (internal; the app only uses DxScheduler).
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.StandIn;

namespace DevExpress.Blazor
{
    /// <summary>
    /// Draws the whole scheduler from DxScheduler's state on each render, registering itself as
    /// Scheduler.Renderer and clearing that on Dispose. It re-renders on the edited appointment's
    /// Changed event. It draws the toolbar, then either a month grid or a day table with an all-day
    /// row and one row per whole hour, then the tooltip, and the edit form inline for SideBySide or
    /// as a popup otherwise. Unlike the DevExpress scheduler, a timed appointment shows only in the
    /// hour slot where it starts, with no height matching its duration.
    /// </summary>
    internal sealed class SchedulerRenderer : ComponentBase, IDisposable
    {
        SchedulerAppointmentFormInfo _subscribedForm;

        [Parameter] public DxScheduler Scheduler { get; set; }

        internal Task RefreshAsync() => InvokeAsync(StateHasChanged);

        protected override void OnInitialized() => Scheduler.Renderer = this;

        protected override void OnParametersSet() => Scheduler.Renderer = this;

        public void Dispose()
        {
            if (_subscribedForm != null)
                _subscribedForm.Changed -= StateHasChanged;
            if (Scheduler.Renderer == this)
                Scheduler.Renderer = null;
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            DxScheduler s = Scheduler;
            ISchedulerView view = s.ActiveView;
            List<DateTime> days = s.VisibleDays();
            List<DxSchedulerAppointmentItem> appointments = s.Appointments();
            Subscribe(s.EditedAppointment);
            bool sideBySide = s.EditedAppointment != null && s.AppointmentFormMode == SchedulerAppointmentFormMode.SideBySide;

            b.OpenElement(0, "div");
            RootAttributes.Add(b, 1, s.AdditionalAttributes, "dxbl-scheduler", s.CssClass, "position: relative;");
            b.AddAttribute(4, "data-view-type", (view?.ViewType ?? s.CurrentViewType).ToString());

            RenderToolbar(b, s, view, days);

            b.OpenElement(10, "div");
            b.AddAttribute(11, "class", "dxbl-scheduler-body");
            b.AddAttribute(12, "style", sideBySide ? "display: flex; gap: 1rem; align-items: flex-start;" : "");
            b.OpenElement(13, "div");
            b.AddAttribute(14, "class", RootAttributes.Join(" ", "dxbl-scheduler-view", view?.CssClass));
            b.AddAttribute(15, "style", "flex: 1 1 auto; overflow: auto;");
            if (view?.ViewType == SchedulerViewType.Month)
                RenderMonth(b, s, view, days, appointments);
            else
                RenderDayColumns(b, s, view, days, appointments);
            b.CloseElement();
            if (sideBySide)
                RenderForm(b, s, false);
            b.CloseElement();

            if (s.TooltipAppointment != null)
                RenderTooltip(b, s);
            if (s.EditedAppointment != null && !sideBySide)
                RenderForm(b, s, true);
            b.CloseElement();
        }

        void Subscribe(SchedulerAppointmentFormInfo form)
        {
            if (ReferenceEquals(form, _subscribedForm))
                return;
            if (_subscribedForm != null)
                _subscribedForm.Changed -= StateHasChanged;
            _subscribedForm = form;
            if (form != null)
                form.Changed += StateHasChanged;
        }

        void RenderToolbar(RenderTreeBuilder b, DxScheduler s, ISchedulerView view, List<DateTime> days)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-scheduler-toolbar");
            b.AddAttribute(2, "role", "toolbar");
            b.AddAttribute(3, "style", "display: flex; gap: .5rem; align-items: center; flex-wrap: wrap; padding: .25rem 0;");
            AddButton(b, 4, "\u2039", "Previous", () => s.NavigateAsync(-1), false);
            AddButton(b, 5, "Today", "Today", () => s.NavigateAsync(0), false);
            AddButton(b, 6, "\u203A", "Next", () => s.NavigateAsync(1), false);
            b.OpenElement(7, "span");
            b.AddAttribute(8, "class", "dxbl-scheduler-range-caption");
            b.AddContent(9, RangeCaption(s, view, days));
            b.CloseElement();
            if (s.Views.Count > 1)
            {
                b.OpenElement(10, "span");
                b.AddAttribute(11, "class", "dxbl-scheduler-view-switcher");
                b.AddAttribute(12, "style", "margin-left: auto; display: flex; gap: .25rem;");
                foreach (ISchedulerView v in s.Views)
                {
                    SchedulerViewType type = v.ViewType;
                    AddButton(b, 13, ViewName(type), ViewName(type), () => s.SwitchViewAsync(type), v == view);
                }
                b.CloseElement();
            }
            b.CloseElement();
        }

        static string ViewName(SchedulerViewType type) => type switch
        {
            SchedulerViewType.WorkWeek => "Work Week",
            _ => type.ToString()
        };

        static string RangeCaption(DxScheduler s, ISchedulerView view, List<DateTime> days)
        {
            if (days.Count == 0)
                return string.Empty;
            if (view?.ViewType == SchedulerViewType.Month)
            {
                DateTime first = new(s.CurrentStart.Year, s.CurrentStart.Month, 1);
                DateTime last = first.AddMonths(view.Count - 1);
                return view.Count == 1 ? first.ToString("MMMM yyyy", CultureInfo.CurrentCulture)
                    : $"{first.ToString("MMMM yyyy", CultureInfo.CurrentCulture)} \u2013 {last.ToString("MMMM yyyy", CultureInfo.CurrentCulture)}";
            }
            return days.Count == 1 ? days[0].ToString("D", CultureInfo.CurrentCulture)
                : $"{days[0].ToString("d", CultureInfo.CurrentCulture)} \u2013 {days[^1].ToString("d", CultureInfo.CurrentCulture)}";
        }

        void RenderDayColumns(RenderTreeBuilder b, DxScheduler s, ISchedulerView view, List<DateTime> days, List<DxSchedulerAppointmentItem> appointments)
        {
            TimeSpan from = view?.VisibleTime?.Start ?? TimeSpan.Zero;
            TimeSpan to = view?.VisibleTime?.End ?? TimeSpan.FromHours(24);
            DxSchedulerTimeSpanRange work = view?.WorkTime;
            if (view?.WorkOnly == true && work != null)
            {
                from = work.Start;
                to = work.End;
            }
            int firstHour = Math.Clamp((int)from.TotalHours, 0, 23);
            int lastHour = Math.Clamp((int)Math.Ceiling(to.TotalHours), firstHour + 1, 24);
            DateTime now = DateTime.Now;

            b.OpenElement(0, "table");
            b.AddAttribute(1, "class", "dxbl-scheduler-day-table");
            b.AddAttribute(2, "style", "width: 100%; border-collapse: collapse; table-layout: fixed;");
            b.OpenElement(3, "colgroup");
            b.AddMarkupContent(4, "<col style=\"width: 4rem;\" />");
            b.CloseElement();

            b.OpenElement(5, "thead");
            b.OpenElement(6, "tr");
            b.AddMarkupContent(7, "<th class=\"dxbl-scheduler-time-header\"></th>");
            foreach (DateTime day in days)
            {
                b.OpenElement(8, "th");
                b.AddAttribute(9, "class", RootAttributes.Join(" ", "dxbl-scheduler-date-header", day == DateTime.Today ? "dxbl-scheduler-today" : null));
                if (view?.DateHeaderCellTemplate != null)
                    b.AddContent(10, view.DateHeaderCellTemplate(new SchedulerDateHeaderCellInfo(day)));
                else
                    b.AddContent(11, day.ToString("ddd d", CultureInfo.CurrentCulture));
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();

            b.OpenElement(12, "tbody");
            // The all-day row: all-day appointments and those that span more than a day.
            b.OpenElement(13, "tr");
            b.AddAttribute(14, "class", "dxbl-scheduler-all-day-row");
            b.AddMarkupContent(15, "<td class=\"dxbl-scheduler-time-cell\">All day</td>");
            foreach (DateTime day in days)
            {
                var items = appointments.Where(a => IsLong(a) && Overlaps(a, day, day.AddDays(1))).OrderBy(a => a.Start).ToList();
                RenderSlot(b, s, view, day, true, items, horizontal: true, indicator: false, work: false);
            }
            b.CloseElement();

            for (int hour = firstHour; hour < lastHour; hour++)
            {
                b.OpenElement(16, "tr");
                b.AddAttribute(17, "class", "dxbl-scheduler-time-row");
                b.OpenElement(18, "td");
                b.AddAttribute(19, "class", "dxbl-scheduler-time-cell");
                b.AddAttribute(20, "style", "vertical-align: top; white-space: nowrap;");
                b.AddContent(21, new DateTime(2000, 1, 1, hour, 0, 0).ToString("t", CultureInfo.CurrentCulture));
                b.CloseElement();
                foreach (DateTime day in days)
                {
                    DateTime slotStart = day.AddHours(hour);
                    DateTime slotEnd = slotStart.AddHours(1);
                    // A timed appointment shows in the slot where it starts on that day (or the first visible slot).
                    var items = appointments
                        .Where(a => !IsLong(a) && Overlaps(a, day, day.AddDays(1)))
                        .Where(a =>
                        {
                            DateTime shownStart = a.Start < day.AddHours(firstHour) ? day.AddHours(firstHour) : a.Start;
                            if (shownStart >= day.AddHours(lastHour))
                                shownStart = day.AddHours(lastHour - 1);
                            return shownStart >= slotStart && shownStart < slotEnd;
                        })
                        .OrderBy(a => a.Start)
                        .ToList();
                    bool isWork = work != null && slotStart.TimeOfDay >= work.Start && slotStart.TimeOfDay < work.End;
                    bool indicator = (view?.ShowTimeIndicator ?? true) && now >= slotStart && now < slotEnd;
                    RenderSlot(b, s, view, slotStart, false, items, horizontal: false, indicator, isWork);
                }
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        static bool IsLong(DxSchedulerAppointmentItem a) => a.AllDay || a.End - a.Start >= TimeSpan.FromDays(1);

        static bool Overlaps(DxSchedulerAppointmentItem a, DateTime from, DateTime to) =>
            a.Start < to && (a.End > from || (a.End == a.Start && a.Start >= from));

        void RenderSlot(RenderTreeBuilder b, DxScheduler s, ISchedulerView view, DateTime slotStart, bool allDay,
            List<DxSchedulerAppointmentItem> items, bool horizontal, bool indicator, bool work)
        {
            b.OpenElement(0, "td");
            b.AddAttribute(1, "class", RootAttributes.Join(" ", "dxbl-scheduler-slot", work ? "dxbl-scheduler-work-time" : null, indicator ? "dxbl-scheduler-time-indicator" : null));
            b.AddAttribute(2, "style", "vertical-align: top; border: 1px solid rgba(0,0,0,.1); min-height: 1.5rem;" + (indicator ? " border-top: 2px solid #d9534f;" : ""));
            b.AddAttribute(3, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => s.OpenNewAppointmentForm(slotStart, allDay)));
            if (s.AllowDragAppointment)
            {
                b.AddEventPreventDefaultAttribute(4, "ondragover", true);
                b.AddAttribute(5, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => Drop(s, slotStart, allDay)));
            }
            foreach (DxSchedulerAppointmentItem item in items)
                RenderAppointment(b, s, item, horizontal ? view?.HorizontalAppointmentTemplate : view?.VerticalAppointmentTemplate);
            b.CloseElement();
        }

        static void Drop(DxScheduler s, DateTime target, bool allDay)
        {
            DxSchedulerAppointmentItem item = s.DraggedAppointment;
            s.DraggedAppointment = null;
            if (item == null)
                return;
            // Dropped on a day (all-day row, month cell) it keeps its time of day; on a time slot it starts there.
            DateTime start = allDay ? target.Date + item.Start.TimeOfDay : target;
            s.Move(item, start);
        }

        void RenderAppointment(RenderTreeBuilder b, DxScheduler s, DxSchedulerAppointmentItem item, RenderFragment<SchedulerAppointmentView> template)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-scheduler-appointment");
            b.AddAttribute(2, "style", "cursor: pointer; margin: 1px 0; padding: 0 .25rem; border-left: 3px solid rgb(121, 126, 139); background: rgba(121, 126, 139, .12); overflow: hidden;");
            b.AddAttribute(3, "title", item.Subject);
            b.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => s.TooltipAppointment = item));
            b.AddEventStopPropagationAttribute(5, "onclick", true);
            b.AddAttribute(6, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => s.OpenEditForm(item)));
            b.AddEventStopPropagationAttribute(7, "ondblclick", true);
            if (s.AllowDragAppointment)
            {
                b.AddAttribute(8, "draggable", "true");
                b.AddAttribute(9, "ondragstart", EventCallback.Factory.Create<DragEventArgs>(this, () => s.DraggedAppointment = item));
            }
            if (template != null)
            {
                b.AddContent(10, template(new SchedulerAppointmentView(item, null)));
            }
            else
            {
                b.OpenElement(11, "span");
                b.AddAttribute(12, "class", "dxbl-scheduler-appointment-time");
                b.AddContent(13, item.AllDay ? "" : item.Start.ToString("t", CultureInfo.CurrentCulture) + " ");
                b.CloseElement();
                b.OpenElement(14, "span");
                b.AddAttribute(15, "class", "dxbl-scheduler-appointment-subject");
                b.AddContent(16, item.Subject);
                b.CloseElement();
            }
            b.CloseElement();
        }

        void RenderMonth(RenderTreeBuilder b, DxScheduler s, ISchedulerView view, List<DateTime> days, List<DxSchedulerAppointmentItem> appointments)
        {
            var weekDays = days.Take(view.WorkOnly ? 5 : 7).Select(d => d.DayOfWeek).ToList();
            int perRow = Math.Max(1, weekDays.Count);
            b.OpenElement(0, "table");
            b.AddAttribute(1, "class", "dxbl-scheduler-month-table");
            b.AddAttribute(2, "style", "width: 100%; border-collapse: collapse; table-layout: fixed;");
            b.OpenElement(3, "thead");
            b.OpenElement(4, "tr");
            foreach (DayOfWeek dayOfWeek in weekDays)
            {
                b.OpenElement(5, "th");
                b.AddAttribute(6, "class", "dxbl-scheduler-day-of-week-header");
                if (view.DayOfWeekHeaderCellTemplate != null)
                    b.AddContent(7, view.DayOfWeekHeaderCellTemplate(new SchedulerDayOfWeekHeaderCellInfo(dayOfWeek)));
                else
                    b.AddContent(8, CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(dayOfWeek));
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
            b.OpenElement(9, "tbody");
            for (int row = 0; row * perRow < days.Count; row++)
            {
                b.OpenElement(10, "tr");
                foreach (DateTime day in days.Skip(row * perRow).Take(perRow))
                {
                    bool otherMonth = day.Month != s.CurrentStart.Month && view.Count == 1;
                    var items = appointments.Where(a => Overlaps(a, day, day.AddDays(1))).OrderBy(a => !a.AllDay).ThenBy(a => a.Start).ToList();
                    b.OpenElement(11, "td");
                    b.AddAttribute(12, "class", RootAttributes.Join(" ", "dxbl-scheduler-month-cell", day == DateTime.Today ? "dxbl-scheduler-today" : null, otherMonth ? "dxbl-scheduler-other-month" : null));
                    b.AddAttribute(13, "style", "vertical-align: top; height: 6rem; border: 1px solid rgba(0,0,0,.1);" + (otherMonth ? " opacity: .6;" : ""));
                    b.AddAttribute(14, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => s.OpenNewAppointmentForm(day, true)));
                    if (s.AllowDragAppointment)
                    {
                        b.AddEventPreventDefaultAttribute(15, "ondragover", true);
                        b.AddAttribute(16, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => Drop(s, day, true)));
                    }
                    b.OpenElement(17, "div");
                    b.AddAttribute(18, "class", "dxbl-scheduler-month-day");
                    b.AddContent(19, day.Day.ToString(CultureInfo.CurrentCulture));
                    b.CloseElement();
                    foreach (DxSchedulerAppointmentItem item in items)
                        RenderAppointment(b, s, item, null);
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }

        void RenderTooltip(RenderTreeBuilder b, DxScheduler s)
        {
            DxSchedulerAppointmentItem item = s.TooltipAppointment;
            var info = new SchedulerAppointmentTooltipInfo(item);
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "dxbl-scheduler-tooltip");
            b.AddAttribute(2, "role", "dialog");
            b.AddAttribute(3, "style", "position: absolute; z-index: 20; top: 2.5rem; right: 0; min-width: 16rem; max-width: 24rem; background: #fff; border: 1px solid #ccc; box-shadow: 0 2px 8px rgba(0,0,0,.2); padding: .5rem;");
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", "dxbl-scheduler-tooltip-header");
            b.AddAttribute(6, "style", "display: flex; gap: .5rem; align-items: center;");
            b.OpenElement(7, "div");
            b.AddAttribute(8, "style", "flex: 1 1 auto;");
            if (s.AppointmentTooltipHeaderTemplate != null)
            {
                b.AddContent(9, s.AppointmentTooltipHeaderTemplate(info));
            }
            else
            {
                b.OpenElement(10, "strong");
                b.AddContent(11, item.Subject);
                b.CloseElement();
                b.OpenComponent<DxSchedulerShowAppointmentEditFormButton>(12);
                b.CloseComponent();
            }
            b.CloseElement();
            AddButton(b, 13, "\u00D7", "Close", () => { s.TooltipAppointment = null; return Task.CompletedTask; }, false);
            b.CloseElement();
            b.OpenElement(14, "div");
            b.AddAttribute(15, "class", "dxbl-scheduler-tooltip-body");
            if (s.AppointmentTooltipTemplate != null)
            {
                b.AddContent(16, s.AppointmentTooltipTemplate(info));
            }
            else
            {
                b.OpenElement(17, "div");
                b.AddContent(18, item.AllDay
                    ? item.Start.ToString("D", CultureInfo.CurrentCulture)
                    : $"{item.Start.ToString("g", CultureInfo.CurrentCulture)} \u2013 {item.End.ToString("t", CultureInfo.CurrentCulture)}");
                b.CloseElement();
                if (!string.IsNullOrEmpty(item.Location))
                {
                    b.OpenElement(19, "div");
                    b.AddContent(20, item.Location);
                    b.CloseElement();
                }
                if (!string.IsNullOrEmpty(item.Description))
                {
                    b.OpenElement(21, "div");
                    b.AddAttribute(22, "style", "white-space: pre-wrap;");
                    b.AddContent(23, item.Description);
                    b.CloseElement();
                }
            }
            b.CloseElement();
            b.CloseElement();
        }

        void RenderForm(RenderTreeBuilder b, DxScheduler s, bool popup)
        {
            SchedulerAppointmentFormInfo form = s.EditedAppointment;
            if (popup)
            {
                b.OpenElement(0, "div");
                b.AddAttribute(1, "class", "dxbl-scheduler-form-backdrop");
                b.AddAttribute(2, "style", "position: fixed; inset: 0; z-index: 1050; background: rgba(0,0,0,.3); display: flex; align-items: center; justify-content: center;");
            }
            b.OpenElement(3, "div");
            b.AddAttribute(4, "class", "dxbl-scheduler-appointment-form");
            b.AddAttribute(5, "role", "dialog");
            b.AddAttribute(6, "style", "background: #fff; border: 1px solid #ccc; padding: 1rem; min-width: 20rem; max-width: 40rem;" + (popup ? " box-shadow: 0 4px 16px rgba(0,0,0,.3);" : ""));

            b.OpenComponent<CascadingValue<SchedulerAppointmentFormInfo>>(7);
            b.AddComponentParameter(8, "Value", form);
            b.AddComponentParameter(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "dxbl-scheduler-appointment-form-header");
                if (s.AppointmentFormHeaderTemplate != null)
                {
                    content.AddContent(2, s.AppointmentFormHeaderTemplate(form));
                }
                else
                {
                    content.OpenElement(3, "div");
                    content.AddAttribute(4, "style", "display: flex; justify-content: space-between; font-weight: 600;");
                    content.AddContent(5, string.IsNullOrEmpty(form.Subject) ? "New Appointment" : form.Subject);
                    content.OpenComponent<DxSchedulerCloseAppointmentButton>(6);
                    content.CloseComponent();
                    content.CloseElement();
                }
                content.CloseElement();
                content.OpenElement(7, "div");
                content.AddAttribute(8, "class", "dxbl-scheduler-appointment-form-body");
                content.AddContent(9, s.AppointmentFormLayout != null ? s.AppointmentFormLayout(form) : DefaultFormLayout);
                content.CloseElement();
            }));
            b.CloseComponent();
            b.CloseElement();
            if (popup)
                b.CloseElement();
        }

        static readonly RenderFragment DefaultFormLayout = b =>
        {
            b.OpenComponent<DxSchedulerSubjectFormLayoutItem>(0);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerStartDateFormLayoutItem>(1);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerStartTimeFormLayoutItem>(2);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerEndDateFormLayoutItem>(3);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerEndTimeFormLayoutItem>(4);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerAllDayFormLayoutItem>(5);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerLocationFormLayoutItem>(6);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerDescriptionFormLayoutItem>(7);
            b.CloseComponent();
            b.OpenComponent<DxSchedulerSaveAppointmentChangesButton>(8);
            b.CloseComponent();
        };

        void AddButton(RenderTreeBuilder b, int sequence, string text, string title, Func<Task> click, bool active)
        {
            b.OpenRegion(sequence);
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", active ? "dxbl-scheduler-button dxbl-active" : "dxbl-scheduler-button");
            b.AddAttribute(3, "title", title);
            if (active)
                b.AddAttribute(4, "aria-pressed", "true");
            b.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, click));
            b.AddContent(6, text);
            b.CloseElement();
            b.CloseRegion();
        }
    }
}
