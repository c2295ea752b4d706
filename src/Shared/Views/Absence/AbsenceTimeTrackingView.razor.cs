/*
 * Drives a two-week time-tracking screen. It builds day progress items for the shown window, fills
 * them with random project entries and pauses, and lists the entries and pauses of the selected
 * day, along with add and edit actions. _currentDate fixes the window and _selectedDate the day.
 * UpdateDates rebuilds the days and all entries, FilterEntriesByDate narrows them to one day, and
 * CalculateWorkedTime writes that day's totals back into its progress item. Edits go through a
 * drawer opened via DrawerService, whose accept and cancel callbacks write back into _entries and
 * close the drawer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Absence;
using DorlaBex.Shared.Services;
using DxButton = DevExpress.Blazor.DxButton;
using ButtonRenderStyle = DevExpress.Blazor.ButtonRenderStyle;
using ButtonRenderStyleMode = DevExpress.Blazor.ButtonRenderStyleMode;
using Project = DorlaBex.Shared.Models.Absence.Project;

namespace DorlaBex.Shared.Views.Absence
{
    public class AbsenceTimeTrackingView : ComponentBase
    {
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        public DrawerService DrawerService { get; set; }

        /// <summary>
        /// Same bounds as the literals 6 and 12 in GenerateRandomWorkTime.
        /// </summary>
        private const int MinWorkTime = 6;
        private const int MaxWorkTime = 12;
        /// <summary>
        /// Length of the shown window in days, and also the step that the previous and next buttons
        /// move by.
        /// </summary>
        private const int Days = 14;

        /// <summary>
        /// Anchor of the shown window; StartOfWeek with Monday is taken from it each time the days
        /// are built or the range label is drawn.
        /// </summary>
        private DateTime _currentDate;

        /// <summary>
        /// One progress item per shown day, in date order from the week start; CalculateWorkedTime
        /// looks days up here and stops when a date is not in this list.
        /// </summary>
        private List<AbsenceProgressBarItem> _dates;
        private List<AbsenceEntry> _entries;
        private AbsenceEntry _selectedEntry;
        /// <summary>
        /// Deep copy made by Edit; OnDrawerClose puts it back only when the selected entry already
        /// has an Id.
        /// </summary>
        private AbsenceEntry _backupSelectedEntry;
        private List<AbsencePauseEntry> _pauseEntries;

        /// <summary>
        /// Filtered copies rebuilt by FilterEntriesByDate; they hold the same entry objects as
        /// _entries, so changes made through an item show in both.
        /// </summary>
        private List<AbsenceEntry> _selectedDateEntries;
        private List<AbsencePauseEntry> _selectedDatePauseEntries;


        /// <summary>
        /// Fixed choices handed to the drawer; GenerateRandomEntries always uses element 0 of these
        /// lists, so each needs at least one item.
        /// </summary>
        private readonly List<Company> _customers =
        [
            new()
            {
                Image = "https://files.example/logos/customer-logo.png",
                Name = "Sample Customer"
            },
        ];

        private List<AbsenceEntry.AbsenceTicket> _tickets =
        [
            new AbsenceEntry.AbsenceTicket { Link = "URL", Title = "Ticket1", Id = "123" },
            new AbsenceEntry.AbsenceTicket { Link = "URL", Title = "Ticket2", Id = "321" }
        ];

        private List<Project> _projects = [new() { Name = "Project 1" }, new() { Name = "Project 2" }, new() { Name = "Project 3" }];
        /// <summary>
        /// The day whose entries and pauses are listed; it may carry a time of day, since every
        /// comparison uses .Date.
        /// </summary>
        private DateTime _selectedDate;
        /// <summary>
        /// UpdateDates must run before FilterEntriesByDate, because it creates _dates, _entries and
        /// _pauseEntries that the filter reads.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _currentDate = DateTime.Today;
            _selectedDate = DateTime.Now;
            UpdateDates();
            FilterEntriesByDate();
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// Resets the window and the selected day to today and regenerates every entry, so earlier
        /// additions and edits are dropped.
        /// </summary>
        private void OnToday()
        {
            _currentDate = DateTime.Today;
            _selectedDate = DateTime.Now;
            UpdateDates();
            FilterEntriesByDate();
            StateHasChanged();
        }
        /// <summary>
        /// Builds the row menu for one entry; each lambda captures that entry object, which is the
        /// same instance held in _entries.
        /// </summary>
        private List<MenuItem> GenerateMenuItems(AbsenceEntry entry) =>
        [
            new MenuItem
            {
                Icon = "ph-thin ph-pen",
                OnClick = () =>
                {
                    _selectedEntry = entry;
                    // A copy of the entry as it was, so Discard can put it back.
                    _backupSelectedEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<AbsenceEntry>(Newtonsoft.Json.JsonConvert.SerializeObject(entry));
                    OpenDrawer();
                },
                Title = "Edit"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-copy",
                OnClick = () =>
                {
                    // The copy gets a fresh Guid so later edit, discard and delete find it apart
                    // from the original; it keeps the same Date, so it shows on the same day and
                    // adds to that day's total.
                    _entries.Add(new AbsenceEntry
                    {
                        Company = entry.Company,
                        Date = entry.Date,
                        Project = entry.Project,
                        Ticket = entry.Ticket,
                        WorkedHours = entry.WorkedHours,
                        WorkedMinutes = entry.WorkedMinutes,
                        Description = entry.Description,
                        IsMax = entry.IsMax,
                        Id = Guid.NewGuid().ToString()
                    });
                    // Recomputes the day's list and totals, which may clamp the day to 23:59 once
                    // the copy pushes it to 24 hours or more.
                    FilterEntriesByDate();
                    StateHasChanged();
                },
                Title = "Copy"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-arrows-out-cardinal",
                OnClick = () => { },
                Title = "Reorder"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-share-fat",
                OnClick = () => { },
                Title = "Share"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-trash",
                OnClick = () =>
                {
                    // Removal is by reference, so only this exact object leaves the list even when
                    // another entry has identical values.
                    _entries.Remove(entry);
                    FilterEntriesByDate();
                    StateHasChanged();
                },
                Title = "Delete"
            }
        ];

        private List<MenuItem> GeneratePauseMenuItems(AbsencePauseEntry entry) =>
        [
            new MenuItem
            {
                Icon = "ph-thin ph-pen",
                OnClick = () =>
                {
                    // Sets the same IsAdd flag that OnAddPause gives a newly added pause.
                    entry.IsAdd = true;
                    StateHasChanged();
                },
                Title = "Edit"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-copy",
                OnClick = () => { },
                Title = "Copy"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-arrows-out-cardinal",
                OnClick = () => { },
                Title = "Reorder"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-share-fat",
                OnClick = () => { },
                Title = "Share"
            },
            new MenuItem
            {
                Icon = "ph-thin ph-trash",
                OnClick = () =>
                {
                    // Removes the pause from the full list, then rebuilds the filtered list from
                    // it.
                    _pauseEntries.Remove(entry);
                    FilterEntriesByDate();
                    StateHasChanged();
                },
                Title = "Delete"
            }
        ];

        /// <summary>
        /// Removes the pause from the full list and from the filtered list. The id must be present
        /// in the filtered list, because a -1 index throws.
        /// </summary>
        private void OnCancelPause(string id)
        {
            var index = _selectedDatePauseEntries.FindIndex(item => item.Id == id);
            // The index points into the filtered list; the object found there is then removed by
            // reference from both lists.
            _pauseEntries.Remove(_selectedDatePauseEntries[index]);
            _selectedDatePauseEntries.Remove(_selectedDatePauseEntries[index]);
        }

        /// <summary>
        /// Sets _selectedEntry with a null Id and opens the drawer on it; OnAccept relies on that
        /// null to append instead of replace.
        /// </summary>
        private void OpenAddDrawer()
        {
            // Empty Company, Ticket and Project objects give the drawer non-null objects to bind
            // to; Date is the selected day.
            _selectedEntry = new AbsenceEntry()
            {
                Date = _selectedDate,
                Company =new Company(){Name = "", Image = ""},
                Ticket = new AbsenceEntry.AbsenceTicket(){Link = "", Title = ""},
                Project = new Project(){Name = ""},
                WorkedHours = 0,
                WorkedMinutes = 0
            };
            OpenDrawer();
            StateHasChanged();
        }

        /// <summary>
        /// Opens the add/edit drawer on _selectedEntry, with the view's lists to choose from.
        /// </summary>
        private void OpenDrawer()
        {
            // Pushing options on DrawerSubject opens the drawer; the callbacks point back at
            // OnAccept and OnDrawerClose, which close it by pushing null.
            DrawerService.DrawerSubject.Next(new DrawerOptions()
            {
                Component = typeof(AbsenceTimeTrackingDrawer),
                Parameters = new Dictionary<string, object>()
                {
                    { nameof(AbsenceTimeTrackingDrawer.SelectedEntry), _selectedEntry },
                    { nameof(AbsenceTimeTrackingDrawer.OnAccept), EventCallback.Factory.Create(this, OnAccept) },
                    { nameof(AbsenceTimeTrackingDrawer.OnCancel), EventCallback.Factory.Create(this, OnDrawerClose) },
                    { nameof(AbsenceTimeTrackingDrawer.Customers), _customers },
                    { nameof(AbsenceTimeTrackingDrawer.Projects), _projects },
                    { nameof(AbsenceTimeTrackingDrawer.Tickets), _tickets }
                }
            });
        }

        private void OnDrawerClose()
        {
            // Only an edited entry has both an Id and a backup; a new entry from OpenAddDrawer has
            // no Id and is simply dropped.
            if (_selectedEntry?.Id != null && _backupSelectedEntry != null)
            {
                var index = _entries.FindIndex(item => item.Id == _selectedEntry.Id);
                // Swaps the stored object for the pre-edit copy, so changes made to the original
                // object are no longer in the list; the Id must still be in _entries.
                _entries[index] = _backupSelectedEntry;
            }
            _selectedEntry = null;
            DrawerService.DrawerSubject.Next(null);
            FilterEntriesByDate();
            StateHasChanged();
        }

        /// <summary>
        /// An entry with an Id replaces the stored one at the same position; an entry without an Id
        /// gets one and is appended.
        /// </summary>
        private void OnAccept()
        {
            // An edited entry is the very object taken from _entries, so this write keeps it at
            // its original position.
            if (_selectedEntry?.Id != null)
            {
                var index = _entries.FindIndex(entry => entry.Id == _selectedEntry.Id);
                _entries[index] = _selectedEntry;
            }
            else
            {
                // A new Guid marks the entry as stored, so a later Edit on it goes through the
                // replace branch.
                _selectedEntry.Id = Guid.NewGuid().ToString();
                _entries.Add(_selectedEntry);
            }
            _selectedEntry = null;
            DrawerService.DrawerSubject.Next(null);
            FilterEntriesByDate();
            StateHasChanged();
        }

        /// <summary>
        /// The new pause goes into _pauseEntries, and the filtered list is rebuilt from it.
        /// </summary>
        private void OnAddPause()
        {
            // No StateHasChanged is needed here: the onclick EventCallback created with this as
            // receiver re-renders the component after the handler runs.
            _pauseEntries.Add(new AbsencePauseEntry{Id = Guid.NewGuid().ToString(), Title = "", Date = _selectedDate, IsAdd = true, PauseMinutes = 0, PauseHours = 0});
            FilterEntriesByDate();
        }
        private DateTime StartOfWeek()
        {
            return _currentDate.StartOfWeek(DayOfWeek.Monday);
        }
        
        private void OnChangeDate(bool isNext)
        {
            // Moves the window by 14 days and regenerates all entries; the selected day moves by
            // the same amount, keeping its weekday and time.
            _currentDate = _currentDate.AddDays(isNext ? Days : -Days);
            UpdateDates();
            _selectedDate = _selectedDate.AddDays(isNext ? Days : -Days);
            FilterEntriesByDate();
            
            StateHasChanged();
        }
        
        private void OnSelectedDateChanged(DateTime selectedDate)
        {
            _selectedDate = selectedDate;
            FilterEntriesByDate();
        
            StateHasChanged();
        }
        
        private void UpdateDates()
        {
            // Always exactly Days items, starting at the week start of _currentDate; for example,
            // a week start of Monday the 3rd gives the 3rd through the 16th.
            _dates = [];
            for (var i = 0; i < Days; i++)
            {
                // The week start is computed again on each pass of the loop; it has the same value
                // every time.
                var day = StartOfWeek().AddDays(i);
                _dates.Add(new AbsenceProgressBarItem
                {
                    Date = day, WorkedHours = 0, WorkedMinutes = 0
                });
            }
            GenerateRandomEntries();
        }

        private void GenerateRandomEntries()
        {
            _entries = [];
            _pauseEntries = [];
            foreach (var date in _dates)
            {
                // Weekends and any day whose Date is later than DateTime.Now get zero totals and
                // no entries or pauses.
                if (date.Date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday || date.Date > DateTime.Now)
                {
                    date.WorkedHours = 0;
                    date.WorkedMinutes = 0;
                    continue;
                }
        
                var totalMinutes = 0;
                var totalHours = 0;
                // Random.Next has an exclusive upper bound, so this gives 3 to 5 entries, each of
                // 1 to 59 minutes and 1 to 2 hours.
                var entryCount = new Random().Next(3, 6);
                for (var i = 0; i < entryCount; i++)
                {
        
                    var minutes = new Random().Next(1, 60);
                    var hours = new Random().Next(1, 3);
                    _entries.Add(new AbsenceEntry()
                    {
                        Id = Guid.NewGuid().ToString(),
                        Company = _customers[0],
                        Date = date.Date,
                        WorkedMinutes = minutes,
                        WorkedHours = hours,
                        Description = "Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua",
                        Project = _projects[0],
                        Ticket = _tickets[0],
                        
                    });
                    totalMinutes += minutes;
                    totalHours += hours;
                }
                // Carries whole hours out of the minute sum. For example, hours 2, 1, 2 with
                // minutes 40, 50, 30 give 5 hours and 120 minutes, which becomes 7 hours and 0
                // minutes.
                date.WorkedHours = totalHours + (int)Math.Floor(totalMinutes / 60.0);
                date.WorkedMinutes = totalMinutes % 60;
                
                // One or two pauses per working day, each of 1 to 59 minutes and zero hours.
                var pauseCount = new Random().Next(1, 3);
                for (var i = 0; i < pauseCount; i++)
                {
                    var minutes = new Random().Next(1, 60);
                    _pauseEntries.Add(new AbsencePauseEntry
                    {
                        Id = Guid.NewGuid().ToString(),
                        IsAdd = false,
                        Title = "Mittagspause",
                        Date = date.Date,
                        PauseHours = 0,
                        PauseMinutes = minutes,
                    });
                }
            }
        }
        
        private void FilterEntriesByDate()
        {
            // Compares calendar dates only, so the time part of _selectedDate has no effect on
            // which entries match.
            _selectedDateEntries = _entries.Where(entry => entry.Date.Date == _selectedDate.Date).ToList();
            _selectedDatePauseEntries = _pauseEntries.Where(entry => entry.Date.Date == _selectedDate.Date).ToList();
            CalculateWorkedTime(_selectedDate);
        }
        
        private void CalculateWorkedTime(DateTime date)
        {
            // Returns early for a date outside the shown window, which also ends the recursion on
            // the last shown day.
            var dateEntity = _dates.Find(d => d.Date.Date == date.Date);
            if (dateEntity == null) return;
            var entries = _entries.Where(entry => entry.Date.Date == date.Date).ToList();
            
            var totalMinutes = 0;
            var totalHours = 0;
            foreach (var entry in entries)
            {
                // IsMax is cleared first, so a day that falls back below 24 hours loses the
                // marker.
                entry.IsMax = false;
                totalHours += entry.WorkedHours;
                totalMinutes += entry.WorkedMinutes;
            }
        
            // With no entries the day's totals become zero.
            dateEntity.WorkedHours = totalHours + (int)Math.Floor(totalMinutes / 60.0);
            // For example, 20 hours and 300 minutes give 20 + 5 = 25 hours and 0 minutes, which
            // the check below caps.
            dateEntity.WorkedMinutes = totalMinutes % 60;
        
            // At 24 hours or more the total is capped at 23:59.
            if (dateEntity.WorkedHours < 24) return;
            dateEntity.WorkedHours = 23;
            dateEntity.WorkedMinutes = 59;

            // Every entry of the capped day is marked, and the next day is then recalculated; the
            // overflow itself is not carried over to it.
            foreach (var entry in entries)
            {
                entry.IsMax = true;
            }
            //--- Recalculate of next day
            CalculateWorkedTime(date.AddDays(1));
        }
        
        private static double GenerateRandomWorkTime()
        {
            // Gives a value in [6, 12) hours; for example, NextDouble of 0.5 gives 9.
            return new Random().NextDouble() * (12 - 6) + 6;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per source position, as Blazor's diff expects; the loops
            // reuse the same numbers for each item.
            builder.OpenComponent<ViewLayout>(0);
            builder.AddAttribute(1, "ViewActions", (RenderFragment)RenderViewActions);
            builder.AddAttribute(2, "ViewBody", (RenderFragment)RenderViewBody);
            builder.CloseComponent();
        }

        private void RenderViewActions(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-scheduler-actions");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "pdm-scheduler-action-start");

            builder.OpenComponent<DxButton>(4);
            builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnToday));
            builder.AddComponentParameter(6, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.AddComponentParameter(7, "RenderStyleMode", ButtonRenderStyleMode.Contained);
            builder.AddComponentParameter(8, "Text", (string)Localizer["Today"]);
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "pdm-scheduler-date-changer");

            builder.OpenComponent<DxButton>(11);
            builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeDate(false)));
            builder.AddComponentParameter(13, "CssClass", "pdm-icon-only-btn pdm-date-btn");
            builder.AddComponentParameter(14, "IconCssClass", "ph-thin ph-caret-left");
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(15);
            builder.AddComponentParameter(16, "CssClass", "pdm-btn-clear pdm-date-btn");
            // The cast wraps RenderDateRange in a fragment that ignores its argument, so this
            // button shows only the range label and has no click handler.
            builder.AddAttribute(17, "ChildContent", (RenderFragment<RenderFragment>)(_ => RenderDateRange));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(18);
            builder.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeDate(true)));
            builder.AddComponentParameter(20, "CssClass", "pdm-icon-only-btn pdm-date-btn");
            builder.AddComponentParameter(21, "IconCssClass", "ph-thin ph-caret-right");
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderDateRange(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pdm-date-btn-text");
            // The end label is StartOfWeek plus 13 days, the last shown day.
            builder.AddContent(2, StartOfWeek().ToString("dd. MMMM") + " - " + StartOfWeek().AddDays(Days - 1).ToString("dd. MMMM"));
            builder.CloseElement();
        }

        private void RenderViewBody(RenderTreeBuilder builder)
        {
            // The progress list is drawn only when days exist; each item gets the shared selected
            // date and reports clicks through OnSelectedDateChanged.
            if (_dates.Count > 0)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "pdm-absence-progress-list");
                foreach (var date in _dates)
                {
                    builder.OpenComponent<DorlaBex.Shared.Components.Absence.AbsenceProgressBarItem>(2);
                    builder.AddComponentParameter(3, "Item", date);
                    builder.AddComponentParameter(4, "SelectedDate", _selectedDate);
                    builder.AddComponentParameter(5, "SelectedDateChanged", EventCallback.Factory.Create<DateTime>(this, OnSelectedDateChanged));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "pdm-scrollable");
            builder.AddAttribute(8, "style", "--offset-y: 13rem");

            //--- Project entries
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "pdm-absence-section");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "pdm-absence-section-header");
            builder.AddContent(13, (string)Localizer["ProjectEntries"]);
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "pdm-absence-section-body");
            foreach (var entry in _selectedDateEntries)
            {
                builder.OpenComponent<DorlaBex.Shared.Components.Absence.AbsenceEntryItem>(16);
                builder.AddComponentParameter(17, "IsMax", entry.IsMax);
                builder.AddComponentParameter(18, "Item", entry);
                // The callback recalculates only the totals of the entry's own day, plus any
                // following days reached through the 24-hour cascade; the filtered lists are not
                // rebuilt.
                builder.AddComponentParameter(19, "ItemChanged", EventCallback.Factory.Create<AbsenceEntry>(this, () => CalculateWorkedTime(entry.Date)));
                builder.AddComponentParameter(20, "MenuItems", GenerateMenuItems(entry));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "pdm-absence-add");
            // Opens the drawer on a blank entry for the selected day.
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddDrawer));
            builder.AddMarkupContent(24, "<i class=\"ph-thin ph-plus\"></i>");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "pdm-absence-add-text");
            builder.AddContent(27, (string)Localizer["AddEntry"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //--- Pauses
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "pdm-absence-section");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "pdm-absence-section-header");
            builder.AddContent(32, (string)Localizer["Pauses"]);
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "pdm-absence-section-body");
            foreach (var pause in _selectedDatePauseEntries)
            {
                builder.OpenComponent<DorlaBex.Shared.Components.Absence.AbsencePauseEntryItem>(35);
                builder.AddComponentParameter(36, "Item", pause);
                // The pause item reports its Id, and OnCancelPause removes the matching pause from
                // both lists.
                builder.AddComponentParameter(37, "OnCancelPause", EventCallback.Factory.Create<string>(this, OnCancelPause));
                builder.AddComponentParameter(38, "MenuItems", GeneratePauseMenuItems(pause));
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "pdm-absence-add");
            // Adds an empty pause for the selected day.
            builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddPause));
            builder.AddMarkupContent(42, "<i class=\"ph-thin ph-plus\"></i>");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "pdm-absence-add-text");
            builder.AddContent(45, (string)Localizer["AddEntry"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            //--- Suggestions
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "pdm-absence-section");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "pdm-absence-section-header");
            builder.AddContent(50, (string)Localizer["Suggestions"]);
            builder.CloseElement();
            // The suggestions section has a header and an empty body.
            builder.AddMarkupContent(51, "<div class=\"pdm-absence-section-body\"></div>");
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
