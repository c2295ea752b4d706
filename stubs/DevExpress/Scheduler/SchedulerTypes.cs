// Stand-in for the DevExpress scheduler enums, data storage, mappings, ranges, appointment items and template
// contexts, written from the app's callers (Calendar.razor(.cs), AbsenceVacationView.razor.cs). The template
// context classes are named here (the app never writes their names); their members are those the app reads.
using System.Collections;
using System.Drawing;

namespace DevExpress.Blazor
{
    public enum SchedulerViewType
    {
        Day,
        WorkWeek,
        Week,
        Month,
        Timeline
    }

    /// <summary>Where the appointment edit form opens. Neither value is in DevExpress' documentation; the app uses both.</summary>
    public enum SchedulerAppointmentFormMode
    {
        /// <summary>In a window over the scheduler.</summary>
        PopupWindow,
        /// <summary>Beside the scheduler's view.</summary>
        SideBySide
    }

    /// <summary>Whether day views mark the current time. "Visible" is not in DevExpress' documentation; the app uses it.</summary>
    public enum SchedulerTimeIndicatorVisibility
    {
        Never,
        Visible
    }

    /// <summary>A time-of-day range (visible time, work time of the day views).</summary>
    public class DxSchedulerTimeSpanRange
    {
        public DxSchedulerTimeSpanRange(TimeSpan start, TimeSpan end)
        {
            Start = start;
            End = end;
        }

        internal TimeSpan Start { get; }
        internal TimeSpan End { get; }
    }

    /// <summary>A date-and-time range (an appointment's interval, a header cell's day).</summary>
    public class DxSchedulerDateTimeRange
    {
        internal DxSchedulerDateTimeRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
    }

    /// <summary>An appointment label; its colour tints the appointment.</summary>
    public class DxSchedulerAppointmentLabelItem
    {
        internal DxSchedulerAppointmentLabelItem(Color color) => Color = color;

        public Color Color { get; }
    }

    /// <summary>Names of the fields (paths such as "Start.DateTime") of the app's appointment objects.</summary>
    public class DxSchedulerAppointmentMappings
    {
        public string Type { get; set; } = "Type";
        public string Start { get; set; } = "Start";
        public string End { get; set; } = "End";
        public string Subject { get; set; } = "Subject";
        public string Location { get; set; } = "Location";
        public string Description { get; set; } = "Description";
        public string AllDay { get; set; } = "AllDay";
        public string ResourceId { get; set; } = "ResourceId";
    }

    /// <summary>Names of the fields of the app's resource objects.</summary>
    public class DxSchedulerResourceMappings
    {
        public string Id { get; set; } = "Id";
        public string Caption { get; set; } = "Caption";
    }

    /// <summary>The scheduler's data: the app's appointment and resource objects and how to read them.</summary>
    public class DxSchedulerDataStorage
    {
        /// <summary>Appointments created in the scheduler while AppointmentsSource cannot take new objects.</summary>
        internal readonly List<DxSchedulerAppointmentItem> CreatedAppointments = new();

        public IEnumerable AppointmentsSource { get; set; }
        public IEnumerable ResourcesSource { get; set; }
        /// <summary>An appointment may belong to several resources (its ResourceId field holds several ids).</summary>
        public bool EnableMultipleResources { get; set; }
        public DxSchedulerAppointmentMappings AppointmentMappings { get; set; }
        public DxSchedulerResourceMappings ResourceMappings { get; set; }
    }

    /// <summary>An appointment as the scheduler's templates show it.</summary>
    public class DxSchedulerAppointmentItem
    {
        internal DxSchedulerAppointmentItem() { }

        public string Subject { get; internal set; }
        public string Location { get; internal set; }
        public string Description { get; internal set; }
        public DxSchedulerDateTimeRange Interval => new(Start, End);
        public TimeSpan Duration => End - Start;
        /// <summary>True for an appointment that is being created and is not saved yet.</summary>
        public bool IsNew { get; internal set; }

        internal DateTime Start { get; set; }
        internal DateTime End { get; set; }
        internal bool AllDay { get; set; }
        internal List<object> ResourceIds { get; set; } = new();
        /// <summary>The app's object this appointment was read from (null for one created in the scheduler).</summary>
        internal object Source { get; set; }
    }

    /// <summary>Context of the appointment edit form's templates: the values being edited.</summary>
    public class SchedulerAppointmentFormInfo
    {
        internal SchedulerAppointmentFormInfo(DxSchedulerAppointmentItem appointment)
        {
            Appointment = appointment;
            Subject = appointment.Subject;
            Location = appointment.Location;
            Description = appointment.Description;
            Start = appointment.Start;
            End = appointment.End;
            AllDay = appointment.AllDay;
            ResourceIds = appointment.ResourceIds.ToList();
        }

        public string Subject { get; internal set; }

        /// <summary>Raised when a form item changes a value, so that the other items and the header show it.</summary>
        internal event Action Changed;
        internal void NotifyChanged() => Changed?.Invoke();

        internal DxSchedulerAppointmentItem Appointment { get; }
        internal string Location { get; set; }
        internal string Description { get; set; }
        internal DateTime Start { get; set; }
        internal DateTime End { get; set; }
        internal bool AllDay { get; set; }
        internal List<object> ResourceIds { get; set; }
    }

    /// <summary>Context of the appointment tooltip templates.</summary>
    public class SchedulerAppointmentTooltipInfo
    {
        internal SchedulerAppointmentTooltipInfo(DxSchedulerAppointmentItem appointment) => Appointment = appointment;

        public DxSchedulerAppointmentItem Appointment { get; }
    }

    /// <summary>Context of the views' appointment templates.</summary>
    public class SchedulerAppointmentView
    {
        internal SchedulerAppointmentView(DxSchedulerAppointmentItem appointment, DxSchedulerAppointmentLabelItem label)
        {
            Appointment = appointment;
            Label = label;
        }

        public DxSchedulerAppointmentItem Appointment { get; }
        /// <summary>The appointment's label (null: the app's data maps no labels).</summary>
        public DxSchedulerAppointmentLabelItem Label { get; }
    }

    /// <summary>Context of a day view's date header cell template: the day.</summary>
    public class SchedulerDateHeaderCellInfo
    {
        internal SchedulerDateHeaderCellInfo(DateTime day) => Interval = new DxSchedulerDateTimeRange(day, day.AddDays(1));

        public DxSchedulerDateTimeRange Interval { get; }
    }

    /// <summary>Context of the month view's day-of-week header cell template.</summary>
    public class SchedulerDayOfWeekHeaderCellInfo
    {
        internal SchedulerDayOfWeekHeaderCellInfo(DayOfWeek dayOfWeek) => DayOfWeek = dayOfWeek;

        public DayOfWeek DayOfWeek { get; }
    }
}
