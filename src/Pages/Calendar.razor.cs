/*
 * Shows a calendar page built on the DevExpress scheduler, which loads the user's calendars from a
 * web API, lists them in a tree view and shows the appointments of every checked calendar for the
 * visible day, week, work week or month. Navigation handlers change CurrentDate or ActiveType and
 * then call LoadAppointments, which fetches each checked calendar's range and replaces the
 * scheduler's appointment source. On start-up, or after a login callback, the calendar list is
 * fetched and all of it is checked, which is what triggers the first appointment load. A
 * one-second timer keeps a current-time CSS variable up to date while the component lives.
 */
using DevExpress.Blazor;
using Ganss.Xss;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared;
using DorlaBex.Shared.Components.Calendar;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models.MailService;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System.Drawing;
using System.Globalization;
using System.Timers;
using MailServiceModels.DTO;
using Newtonsoft.Json;

namespace DorlaBex.Pages;

[Authorize]
[Route("/calendar")]
public partial class Calendar : ComponentBase, IDisposable
{
    [Inject] public IConfiguration Configuration { get; set; } = null!;
    [Inject] public HttpClient Http { get; set; } = null!;

    public SchedulerAppointmentFormMode FormMode { get; set; } = SchedulerAppointmentFormMode.SideBySide;
    public string ErrorMessage = "";
    public DateTime CurrentDate = DateTime.Today;
    public SchedulerViewType ActiveType = SchedulerViewType.Week;
    HtmlSanitizer _sanitizer = new HtmlSanitizer();
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
    private string SearchStringText { get; set; } = "";
    private System.Timers.Timer _timer = null!;

    private DevExpress.Blazor.DxSchedulerTimeSpanRange _workTime;
    private DevExpress.Blazor.DxSchedulerTimeSpanRange VisibleTime;
    private bool _isDatePickerVisible = false;
    private DateTime _startDate = default;
    private DateTime _endDate = default;

    private string _calendarApiUrl = "";
    private string _errorMessage = "";

    /// <summary>
    /// Holds a CSS custom property declaration with the time as HH:mm; UpdateCurrentTime replaces
    /// it only when the minute text changes.
    /// </summary>
    private string _currentTime = $"--current-time: \"{DateTime.Now.ToString("HH:mm")}\"";

    /// <summary>
    /// Both values are read once, when the component is created; the flag decides whether
    /// OnInitializedAsync loads calendars, and CalendarAccountLoggedIn raises the counter by one
    /// and writes both values back.
    /// </summary>
    private bool _bCalendarLoggedIn = GlobalConfiguration.GetConfiguration<bool>("LoginSettings:GraphCalendar");
    private int _calendarLoggedInCount = GlobalConfiguration.GetConfiguration<int>("LoginSettings:GraphCalendarCounter");
    List<MailServiceModels.CalendarModel> _calendarList = new List<MailServiceModels.CalendarModel>();
    /// <summary>
    /// Only calendars in this list are queried by LoadAppointments, so it stays empty, and so does
    /// the scheduler, until the tree reports checked items.
    /// </summary>
    List<MailServiceModels.CalendarModel> _checkedCalendars = new List<MailServiceModels.CalendarModel>();

    /// <summary>
    /// CheckAllCalendars calls CheckAll on this reference, so it must be set by the time that call
    /// runs.
    /// </summary>
    DxTreeView _calendarListReference;

    List<MailServiceModels.DTO.CalendarEventDTO> _allAppointmentsForChosenParameter = new List<MailServiceModels.DTO.CalendarEventDTO>();
    private readonly List<Attendee> _allResourcesForChosenParameter = new List<Attendee>();
    private List<Attendee> _baseResources = new List<Attendee>();
    private List<Attendee> _allResources = new List<Attendee>();
    
    public class Appointment : CalendarEventDTO
    {
        
	}

	/// <summary>
	/// Extends an attendee with display colour and CSS classes so it can serve as a scheduler
	/// resource.
	/// </summary>
	public class Attendee : MailServiceModels.CalendarEventAttendee
	{
		public Color Color { get; set; }
		public string TextCss { get; set; }
		public string BackgroundCss { get; set; }
	}
    
	public class LabelObject
	{
		public int Id { get; set; }
		public string LabelCaption { get; set; }
		public Color LabelColor { get; set; }
		public string TextCssClass { get; set; }
		public string BackgroundCssClass { get; set; }
		public string MyCustomField { get; set; }
	}

	/// <summary>
	/// Returns a new list of the same two fixed labels on each call.
	/// </summary>
	public static class LabelCollection
	{
		public static List<LabelObject> GetLabels() => new()
		{
			new()
			{
				Id = 1,
				LabelCaption = "Label One", LabelColor = Color.LightBlue, TextCssClass = "label1-text",
				MyCustomField = "Custom text for Label One"
			},
			new()
			{
				Id = 2,
				LabelCaption = "Label Two", LabelColor = Color.LightGreen, TextCssClass = "label2-text",
				MyCustomField = "Custom text for Label Two"
			},
		};
	}

	public class SchedulerViewTypeEntry
	{
		public SchedulerViewType Value { get; set; }
		public string DisplayName { get; set; }
	}

	/// <summary>
	/// Both sources start empty; the mappings are set during initialisation, and LoadAppointments
	/// replaces AppointmentsSource on every load.
	/// </summary>
	readonly DxSchedulerDataStorage _dataStorage = new()
	{
		AppointmentsSource = null,
		ResourcesSource = null,
	};

	/// <summary>
	/// Mirrors the entry shown in the view selector; it is updated field by field, so the same
	/// instance stays bound.
	/// </summary>
	private readonly SchedulerViewTypeEntry _selectedSchedulerViewType = new();
	/// <summary>
	/// Working hours of 7:00 to 17:00 are highlighted, while the visible range spans the full day
	/// from 0 to 24 hours.
	/// </summary>
	private readonly TimeSpan _workTimeFrom = TimeSpan.FromHours(7);
	private readonly TimeSpan _workTimeTo = TimeSpan.FromHours(17);
	private readonly TimeSpan _visibleTimeFrom = TimeSpan.FromHours(0);
	private readonly TimeSpan _visibleTimeTo = TimeSpan.FromHours(24);

	/// <summary>
	/// Filled with exactly four entries (Day, WorkWeek, Week, Month) during initialisation;
	/// OnActiveViewTypeChanged looks views up here.
	/// </summary>
	readonly List<SchedulerViewTypeEntry> _schedulerViewTypes = new();
	private const string TextValueUid = "";
	private const string TextValuePwd = "";

	protected override async Task OnInitializedAsync()
	{
		Console.WriteLine("OnInitialized");
        
        // The timer is created once per instance; with AutoReset it raises Elapsed every second on
        // a thread-pool thread until Dispose stops it.
        if (_timer == null) {
            _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed += UpdateCurrentTime;
            _timer.AutoReset = true;
            _timer.Start();
        }

        // The field mappings are set on the data storage before any appointments are assigned to
        // it.
        SetAppointmentMappings();
        SetResourceMappings();
        _calendarApiUrl = Configuration["GraphCalendarUrl"] ?? string.Empty;
        _schedulerViewTypes.Add(new SchedulerViewTypeEntry { Value = SchedulerViewType.Day, DisplayName = Localizer["ViewDay"]});
        _schedulerViewTypes.Add(new SchedulerViewTypeEntry { Value = SchedulerViewType.WorkWeek, DisplayName = Localizer["ViewWorkWeek"] });
        _schedulerViewTypes.Add(new SchedulerViewTypeEntry { Value = SchedulerViewType.Week, DisplayName = Localizer["ViewWeek"] });
        _schedulerViewTypes.Add(new SchedulerViewTypeEntry { Value = SchedulerViewType.Month, DisplayName = Localizer["ViewMonth"] });
		_selectedSchedulerViewType.Value = SchedulerViewType.Week;
		_selectedSchedulerViewType.DisplayName = Localizer["ViewWeek"];
		_workTime = new DevExpress.Blazor.DxSchedulerTimeSpanRange(_workTimeFrom, _workTimeTo);
		VisibleTime = new DevExpress.Blazor.DxSchedulerTimeSpanRange(_visibleTimeFrom, _visibleTimeTo);

		// Without an earlier login nothing is fetched here; CalendarAccountLoggedIn performs the
		// same two steps later.
		if (_bCalendarLoggedIn)
		{
			await GetCalendarListData();
			await CheckAllCalendars();
		}
		await base.OnInitializedAsync();
	}

	public void Dispose()
	{
		// Proper cleanup
		if (_timer != null)
		{
			// Stopping before disposing keeps further Elapsed events from being queued.
			_timer.Stop();
			_timer.Dispose();
		}

		_timer = null!;
	}

	/// <summary>
	/// Keeps the selected day of month when the mini calendar moves to another month, clamped to
	/// that month's length. Example: on 31 January, moving to February gives 28 February, or 29 in
	/// a leap year; moving to April gives 30 April. Then loads the appointments of that date's range.
	/// </summary>
	async Task OnVisibleDateChanged(DateTime visibleDate)
	{
		int dayOriginal = this.CurrentDate.Day;
		// Starts as the current day and is lowered only when the target month is shorter; for
		// example day 15 stays 15 in any month.
		int day = this.CurrentDate.Day;

		int month = visibleDate.Month;
		int year = visibleDate.Year;
		
		if (month == 2)
		{
			if (dayOriginal > 28)
			{
				if (DateTime.IsLeapYear(year)) day = 29;
				else day = 28;
			}
		}
		else if(dayOriginal > 30)
		{
			switch(month){
				case 4:
				case 6:
				case 9:
				case 11:
					day = 30;
					break;
				default:
					day = 31;
					break;
			}
		}
		
		// Year and month come from the newly visible date, and only the day comes from the
		// previous CurrentDate.
		this.CurrentDate = new(year, month, day);
		await LoadAppointments();
	}

	async Task SelectedViewChanged(SchedulerViewTypeEntry view) {
		// Keeps the scheduler's active view and the selector in step before reloading, because the
		// load range depends on ActiveType.
		ActiveType = view.Value;
		_selectedSchedulerViewType.Value = view.Value;
		_selectedSchedulerViewType.DisplayName = view.DisplayName;
		await LoadAppointments();
	}

	public void SelectedDateChanged()
	{
		// Toggles the picker, so each call opens it if closed and closes it if open.
		_isDatePickerVisible = !_isDatePickerVisible;
	}


	DateTime StartOfWeek()
	{
		return CurrentDate.StartOfWeek(DayOfWeek.Monday);
	}

	/// <summary>
	/// Returns "R, G, B" components for use inside a CSS rgb() value, with a fixed grey triple when
	/// the label is null.
	/// </summary>
	static string GetRgb(DxSchedulerAppointmentLabelItem label) => label is null
		? "121, 126, 139" : $"{label.Color.R}, {label.Color.G}, {label.Color.B}";

	static void OnAppointmentCreated(SchedulerAppointmentFormInfo item)
	{
		Console.WriteLine("CREATED " + JsonConvert.SerializeObject(item));
	}

	async Task OnToday() {
		CurrentDate = DateTime.Today;
		await LoadAppointments();
	}

	async Task OnChangeDate(bool isNext)
	{
		// Week and work week both move seven days; AddMonths clamps the day, so 31 March plus one
		// month gives 30 April, and unlisted view types leave the date unchanged.
		this.CurrentDate = this.ActiveType switch
		{
			SchedulerViewType.Day => this.CurrentDate.AddDays(isNext ? 1 : -1),
			SchedulerViewType.WorkWeek => this.CurrentDate.AddDays(isNext ? 7 : -7), //Um eine Woche ändern
			SchedulerViewType.Week => this.CurrentDate.AddDays(isNext ? 7 : -7), //Um eine Woche ändern
			SchedulerViewType.Month => this.CurrentDate.AddMonths(isNext ? 1 : -1),
			_ => this.CurrentDate
		};

		await LoadAppointments();
	}
	
	public async Task OnStartDateChanged(DateTime newStartDate)
	{
		this.CurrentDate = newStartDate;
		await this.LoadAppointments();
	}
	
	/// <summary>
	/// The scheduler's own view buttons set the view box too.
	/// </summary>
	public async Task OnActiveViewTypeChanged(SchedulerViewType newView)
	{
		// First throws if no entry has this value, so only the four registered view types are
		// accepted.
		await SelectedViewChanged(_schedulerViewTypes.First(view => view.Value == newView));
	}

	private async Task LoadBaseResources()
	{
		_baseResources = new List<Attendee>();
	}
	
	public static Task OnSearchCalendarClick()
	{
		return Task.CompletedTask;
	}
	/// <summary>
	/// The checked calendars are the ones whose appointments show.
	/// </summary>
	public async Task CheckedChanged(TreeViewCheckedChangedEventArgs e)
	{
		// Each checked node's DataItem is cast to CalendarModel, so the tree must be bound to
		// CalendarModel items.
		_checkedCalendars = e.CheckedItems.Select(node => (MailServiceModels.CalendarModel)node.DataItem).ToList();
		await LoadAppointments();
	}

	/// <summary>
	/// Loads the appointments of the visible range (the day, the week or work week from Monday, or
	/// the month of CurrentDate) from each checked calendar, and hands them to the scheduler in
	/// local time.
	/// </summary>
	private async Task LoadAppointments()
	{
		// For a Wednesday the 10th in Week view, start is Monday the 8th and end is Monday the
		// 15th at midnight; in WorkWeek view end is Saturday the 13th at midnight, covering Monday
		// to Friday.
		DateTime start = ActiveType switch
		{
			SchedulerViewType.Day => CurrentDate.Date,
			SchedulerViewType.Month => CurrentDate.StartOfMonth(),
			_ => StartOfWeek()
		};
		DateTime end = ActiveType switch
		{
			SchedulerViewType.Day => start.AddDays(1),
			SchedulerViewType.WorkWeek => start.AddDays(5),
			SchedulerViewType.Week => start.AddDays(7),
			_ => start.AddMonths(1)
		};
		// Results from all checked calendars are concatenated, and a calendar whose request fails
		// adds nothing; _errorMessage keeps only the last calendar's message, including an empty
		// one after a success.
		var appointments = new List<CalendarEventDTO>();
		foreach (var checkedCalendar in _checkedCalendars)
		{
			(bool appointmentsGotten, List<CalendarEventDTO> appointmentsRead, string errorMessage) =
				await MailApi.WebApiGetAppointmentsRange("", "", start.ToUniversalTime(), end.ToUniversalTime(), _calendarApiUrl, new Microsoft.Graph.Models.Calendar { Id = checkedCalendar.Id });
			_errorMessage = errorMessage;
			if (appointmentsGotten)
			{
				appointments.AddRange(appointmentsRead);
			}
		}
		// The whole source is replaced rather than appended to, and StateHasChanged makes the
		// scheduler render the new set.
		_dataStorage.AppointmentsSource = MailApiUtils.ConvertGivenTimeZoneToCurrentTimeZone(appointments);
		StateHasChanged();
	}

	private async Task CalendarAccountLoggedIn(CalendarResultObject calendarResultObject)
	{
		// The flag is set before the list is fetched, then stored as a string together with the
		// raised counter, so it is still set after GetCalendarListData returns.
		_bCalendarLoggedIn = true;
		#region Calendar

		await GetCalendarListData();

		#endregion
		GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphCalendar", this._bCalendarLoggedIn.ToString());
		_calendarLoggedInCount++;
		GlobalConfiguration.AddOrUpdateConfiguration("LoginSettings:GraphCalendarCounter", this._calendarLoggedInCount.ToString());
		await CheckAllCalendars();
	}

	/// <summary>
	/// Renders the tree with the loaded calendars and checks them all, which loads their
	/// appointments. The delay gives the tree view time to render the new calendars before
	/// CheckAll runs; a tree not yet rendered with them has no nodes to check.
	/// </summary>
	private async Task CheckAllCalendars()
	{
		StateHasChanged();
		await Task.Delay(1000);
		_calendarListReference.CheckAll();
	}

	/// <summary>
	/// Appends a fixed suffix to the given string.
	/// </summary>
	public static string MappingTest(string s)
	{
		return s + " + MappingTestErgänzung";
	}

	private async Task GetCalendarListData()
	{
		// Reads the URL again so this method works even when called before OnInitializedAsync has
		// set it.
		_calendarApiUrl = Configuration["GraphCalendarUrl"] ?? string.Empty;
		(bool calendarsGotten, List<MailServiceModels.CalendarModel> calendarsRead, string errorMessage) =
			await MailApi.WebApiGetCalendars("", "", _calendarApiUrl);
		_errorMessage = errorMessage;
		// The list is replaced only by a successful, non-empty result; otherwise the previous
		// calendars stay in the tree.
		if (calendarsGotten)
		{
			if (calendarsRead != null && calendarsRead.Count > 0)
				_calendarList = calendarsRead;
		}
	}

	private void SetAppointmentMappings()
	{
		// Dotted paths read nested members, such as Start.DateTime, and ResourceId points at the
		// attendee-address property; EnableMultipleResources lets one appointment belong to
		// several resources.
		var appointmentMappings = new DxSchedulerAppointmentMappings
		{
			Type = "EventType",
			Start = nameof(CalendarEventDTO.Start) + ".DateTime",
			End = nameof(CalendarEventDTO.End) + ".DateTime",
			Subject = nameof(Appointment.Subject),
			Location = nameof(CalendarEventDTO.Location) + ".DisplayName",
			Description = nameof(CalendarEventDTO.Body),
			AllDay = nameof(CalendarEventDTO.IsAllDay),
			ResourceId = nameof(CalendarEventDTO.AllAttendeeAddressesAsXMLKeysForResources), 
		};

		_dataStorage.EnableMultipleResources = true;
		_dataStorage.AppointmentMappings = appointmentMappings;
	}

	void SetResourceMappings()
	{
		// Resources are identified by Address, so the addresses in each appointment's ResourceId
		// value match them.
		DxSchedulerResourceMappings resourceMappings = new()
		{
			Id = nameof(Attendee.Address),
			Caption = nameof(Attendee.Name),
		};
		_dataStorage.ResourceMappings = resourceMappings;
	}

	/// <summary>
	/// Runs on the timer thread; the string comparison means a re-render is requested about once
	/// per minute, and InvokeAsync moves StateHasChanged onto the component's renderer context.
	/// </summary>
	void UpdateCurrentTime(Object? source, ElapsedEventArgs e)
	{
		var resultString = $"--current-time: \"{e.SignalTime.ToString("HH:mm")}\"";
		if (_currentTime == resultString) return;
		_currentTime = resultString;
		_ = InvokeAsync(StateHasChanged);
	}

	string SanitizeHtml(string html)
    {
        // Returns the HTML with everything outside HtmlSanitizer's allow list removed, using the
        // one sanitizer instance this component holds.
        return _sanitizer.Sanitize(html, string.Empty, null);
    }
}
