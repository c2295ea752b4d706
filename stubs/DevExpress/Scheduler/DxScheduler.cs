// Stand-in for the DevExpress DxScheduler component, written from the app's callers: it lists the appointments of
// its DataStorage (read through the mappings) that fall in the visible range of the active view (day, work week,
// week, month from StartDate), lets the user move the range and switch views (raising StartDateChanged and
// ActiveViewTypeChanged), shows an appointment's tooltip on click, edits appointments in the edit form
// (AppointmentFormLayout with the DxScheduler*FormLayoutItem components), creates them on a double click
// (AllowCreateAppointment) and moves them by drag and drop (AllowDragAppointment), writing the changes back
// into the app's objects.
using System.Collections;
using System.Globalization;
using DevExpress.StandIn;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor
{
    public class DxScheduler : ComponentBase
    {
        DateTime? _startDateSet;
        SchedulerViewType? _activeViewTypeSet;

        [Parameter] public SchedulerViewType ActiveViewType { get; set; } = SchedulerViewType.Day;
        [Parameter] public EventCallback<SchedulerViewType> ActiveViewTypeChanged { get; set; }
        /// <summary>A double click on a time slot or day opens the form for a new appointment.</summary>
        [Parameter] public bool AllowCreateAppointment { get; set; }
        /// <summary>Appointments can be dragged to another time slot or day.</summary>
        [Parameter] public bool AllowDragAppointment { get; set; }
        [Parameter] public SchedulerAppointmentFormMode AppointmentFormMode { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentFormInfo> AppointmentFormHeaderTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentFormInfo> AppointmentFormLayout { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentTooltipInfo> AppointmentTooltipHeaderTemplate { get; set; }
        [Parameter] public RenderFragment<SchedulerAppointmentTooltipInfo> AppointmentTooltipTemplate { get; set; }
        /// <summary>The views (DxSchedulerDayView, ...).</summary>
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public DxSchedulerDataStorage DataStorage { get; set; }
        [Parameter] public DayOfWeek FirstDayOfWeek { get; set; } = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        [Parameter] public DateTime StartDate { get; set; } = DateTime.Today;
        [Parameter] public EventCallback<DateTime> StartDateChanged { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

        internal readonly List<ISchedulerView> Views = new();
        internal DateTime CurrentStart { get; private set; } = DateTime.Today;
        internal SchedulerViewType CurrentViewType { get; private set; } = SchedulerViewType.Day;
        internal DxSchedulerAppointmentItem TooltipAppointment;
        internal SchedulerAppointmentFormInfo EditedAppointment;
        internal DxSchedulerAppointmentItem DraggedAppointment;

        protected override void OnParametersSet()
        {
            if (_startDateSet != StartDate)
            {
                _startDateSet = StartDate;
                CurrentStart = StartDate.Date;
            }
            if (_activeViewTypeSet != ActiveViewType)
            {
                _activeViewTypeSet = ActiveViewType;
                CurrentViewType = ActiveViewType;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<DxScheduler>>(0);
            builder.AddComponentParameter(1, "Value", this);
            builder.AddComponentParameter(2, "IsFixed", true);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
            {
                b.AddContent(0, ChildContent);
                b.OpenComponent<SchedulerRenderer>(1);
                b.AddComponentParameter(2, nameof(SchedulerRenderer.Scheduler), this);
                b.CloseComponent();
            }));
            builder.CloseComponent();
        }

        internal SchedulerRenderer Renderer { get; set; }

        /// <summary>Renders the scheduler's content again (after a change made by one of its parts).</summary>
        internal void Refresh()
        {
            if (Renderer != null)
                _ = Renderer.RefreshAsync();
        }

        internal void AddView(ISchedulerView view) => Views.Add(view);
        internal void RemoveView(ISchedulerView view) => Views.Remove(view);

        /// <summary>The registered view of the active type, else the first one (null: no view, shown as one day).</summary>
        internal ISchedulerView ActiveView => Views.FirstOrDefault(v => v.ViewType == CurrentViewType) ?? Views.FirstOrDefault();

        internal DateTime WeekStart(DateTime day) => day.Date.AddDays(-(((int)day.DayOfWeek - (int)FirstDayOfWeek + 7) % 7));

        internal static bool IsWorkDay(DateTime day) => day.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday);

        /// <summary>The days the active view shows, in order.</summary>
        internal List<DateTime> VisibleDays()
        {
            ISchedulerView view = ActiveView;
            SchedulerViewType type = view?.ViewType ?? SchedulerViewType.Day;
            DateTime start = CurrentStart;
            IEnumerable<DateTime> days = type switch
            {
                SchedulerViewType.Day => Enumerable.Range(0, view?.Count ?? 1).Select(i => start.AddDays(i)),
                SchedulerViewType.WorkWeek => Enumerable.Range(0, 7).Select(i => WeekStart(start).AddDays(i)).Where(IsWorkDay),
                SchedulerViewType.Month => MonthDays(start, view?.Count ?? 1).Where(d => !(view?.WorkOnly ?? false) || IsWorkDay(d)),
                _ => Enumerable.Range(0, 7).Select(i => WeekStart(start).AddDays(i))
            };
            return days.ToList();
        }

        IEnumerable<DateTime> MonthDays(DateTime start, int months)
        {
            DateTime first = new(start.Year, start.Month, 1);
            DateTime from = WeekStart(first);
            DateTime to = WeekStart(first.AddMonths(months).AddDays(-1)).AddDays(7);
            for (DateTime d = from; d < to; d = d.AddDays(1))
                yield return d;
        }

        /// <summary>Moves the visible range one step back or forward (or to today) and raises StartDateChanged.</summary>
        internal async Task NavigateAsync(int direction)
        {
            ISchedulerView view = ActiveView;
            DateTime next = direction == 0 ? DateTime.Today : (view?.ViewType ?? SchedulerViewType.Day) switch
            {
                SchedulerViewType.Day => CurrentStart.AddDays(direction * (view?.Count ?? 1)),
                SchedulerViewType.Month => CurrentStart.AddMonths(direction * (view?.Count ?? 1)),
                _ => CurrentStart.AddDays(direction * 7)
            };
            CurrentStart = next.Date;
            await StartDateChanged.InvokeAsync(CurrentStart);
        }

        internal async Task SwitchViewAsync(SchedulerViewType type)
        {
            if (type == CurrentViewType)
                return;
            CurrentViewType = type;
            await ActiveViewTypeChanged.InvokeAsync(type);
        }

        // ---- appointments ----

        DxSchedulerAppointmentMappings Mappings => DataStorage?.AppointmentMappings ?? new DxSchedulerAppointmentMappings();

        /// <summary>All appointments of the storage: the app's objects read through the mappings, plus those created here.</summary>
        internal List<DxSchedulerAppointmentItem> Appointments()
        {
            var list = new List<DxSchedulerAppointmentItem>();
            if (DataStorage == null)
                return list;
            DxSchedulerAppointmentMappings map = Mappings;
            foreach (object source in ValueReader.ToList(DataStorage.AppointmentsSource))
            {
                DateTime? start = ValueReader.ToDateTime(ValueReader.Get(source, map.Start));
                if (start == null)
                    continue;
                DateTime end = ValueReader.ToDateTime(ValueReader.Get(source, map.End)) ?? start.Value;
                object allDay = ValueReader.Get(source, map.AllDay);
                list.Add(new DxSchedulerAppointmentItem
                {
                    Source = source,
                    Subject = ValueReader.Get(source, map.Subject)?.ToString(),
                    Location = ValueReader.Get(source, map.Location)?.ToString(),
                    Description = ValueReader.Get(source, map.Description)?.ToString(),
                    Start = start.Value,
                    End = end < start.Value ? start.Value : end,
                    AllDay = allDay is bool b ? b : allDay is string s && bool.TryParse(s, out bool parsed) && parsed,
                    ResourceIds = ResourceIdsOf(ValueReader.Get(source, map.ResourceId))
                });
            }
            list.AddRange(DataStorage.CreatedAppointments);
            return list;
        }

        static List<object> ResourceIdsOf(object value) => value switch
        {
            null => new List<object>(),
            string s => new List<object> { s },
            IEnumerable many => many.Cast<object>().Where(v => v != null).ToList(),
            _ => new List<object> { value }
        };

        /// <summary>The resources of the storage as (id, caption).</summary>
        internal List<(object Id, string Caption)> Resources()
        {
            DxSchedulerResourceMappings map = DataStorage?.ResourceMappings ?? new DxSchedulerResourceMappings();
            return ValueReader.ToList(DataStorage?.ResourcesSource)
                .Select(r => (ValueReader.Get(r, map.Id), ValueReader.Get(r, map.Caption)?.ToString()))
                .Where(r => r.Item1 != null)
                .ToList();
        }

        internal void OpenEditForm(DxSchedulerAppointmentItem appointment)
        {
            TooltipAppointment = null;
            EditedAppointment = new SchedulerAppointmentFormInfo(appointment);
        }

        internal void OpenNewAppointmentForm(DateTime start, bool allDay)
        {
            if (!AllowCreateAppointment)
                return;
            OpenEditForm(new DxSchedulerAppointmentItem
            {
                IsNew = true,
                Start = start,
                End = allDay ? start.AddDays(1) : start.AddHours(1),
                AllDay = allDay
            });
        }

        internal void CloseEditForm() => EditedAppointment = null;

        /// <summary>Writes the edit form's values into the appointment (the app's object, through the mappings).</summary>
        internal void SaveEditForm()
        {
            SchedulerAppointmentFormInfo form = EditedAppointment;
            if (form == null)
                return;
            DateTime start = form.AllDay ? form.Start.Date : form.Start;
            DateTime end = form.AllDay ? (form.End.Date > start ? form.End.Date : start.AddDays(1)) : form.End;
            if (end < start)
                end = start;
            DxSchedulerAppointmentItem item = form.Appointment;
            item.Subject = form.Subject;
            item.Location = form.Location;
            item.Description = form.Description;
            item.Start = start;
            item.End = end;
            item.AllDay = form.AllDay;
            item.ResourceIds = form.ResourceIds.ToList();

            if (item.IsNew)
            {
                item.IsNew = false;
                item.Source = NewSourceObject();
                if (item.Source == null && DataStorage != null)
                    DataStorage.CreatedAppointments.Add(item);
            }
            if (item.Source != null)
                WriteBack(item);
            EditedAppointment = null;
        }

        /// <summary>Moves an appointment to a new start, keeping its duration (drag and drop).</summary>
        internal void Move(DxSchedulerAppointmentItem item, DateTime newStart)
        {
            TimeSpan duration = item.Duration;
            item.Start = newStart;
            item.End = newStart + duration;
            if (item.Source != null)
                WriteBack(item);
        }

        /// <summary>A new object of the appointment source's element type added to it, when the source is a list that can take one.</summary>
        object NewSourceObject()
        {
            if (DataStorage?.AppointmentsSource is not IList list || list.IsReadOnly || list.IsFixedSize)
                return null;
            Type elementType = list.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0])
                .FirstOrDefault();
            if (elementType == null || elementType.IsAbstract || elementType.GetConstructor(Type.EmptyTypes) == null)
                return null;
            object source = Activator.CreateInstance(elementType);
            list.Add(source);
            return source;
        }

        void WriteBack(DxSchedulerAppointmentItem item)
        {
            DxSchedulerAppointmentMappings map = Mappings;
            ValueReader.Set(item.Source, map.Subject, item.Subject);
            ValueReader.Set(item.Source, map.Location, item.Location);
            ValueReader.Set(item.Source, map.Description, item.Description);
            ValueReader.Set(item.Source, map.Start, item.Start);
            ValueReader.Set(item.Source, map.End, item.End);
            ValueReader.Set(item.Source, map.AllDay, item.AllDay);
            // Several resource ids are the app's own encoding (EnableMultipleResources); only a single id is written back.
            if (DataStorage is { EnableMultipleResources: false } && item.ResourceIds.Count <= 1)
                ValueReader.Set(item.Source, map.ResourceId, item.ResourceIds.FirstOrDefault());
        }
    }
}
