/*
 * Code-behind for a page that lists tasks grouped by user. _userTaskEntriesBackUp holds the real
 * groups, and _userTaskEntries is what is shown, built from the backup by the checked user filters
 * and the search text. The add and detail drawers share _taskEntry with the accept, remove and
 * cancel handlers. Those handlers change the backup, close the drawer and run search and filter
 * again, so the shown list stays in step with the backup.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Pages.TaskPages;

public partial class AllPersons
{
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = default!;

    private List<UserTaskEntry> _userTaskEntries = [];

    private List<UserTaskEntry> _userTaskEntriesBackUp = [];

    private TaskEntry _taskEntry = new();

    public string SearchStringText = string.Empty;

    private List<Filter<UserTaskEntry>> _activeFilters = [];
    /// <summary>
    /// Filled once at start with one filter per user group, so a group that OnAdd creates later
    /// gets no filter.
    /// </summary>
    private readonly List<Filter<UserTaskEntry>> _availableFilters = [];

    protected override async Task OnInitializedAsync()
    {
        _userTaskEntries = _userTaskEntries.GenerateTestData<UserTaskEntry>(20, 1, 5, 2);
        // The generated tasks get random assignees; each takes its group's user, so an edit keeps
        // it in that group.
        _userTaskEntries.ForEach(u => u.Tasks.ForEach(t => t.AssignedTo = u.User));

        // Both fields refer to one list until the first search or filter puts a new result into
        // _userTaskEntries.
        _userTaskEntriesBackUp = _userTaskEntries;

        _userTaskEntries.First().IsExpanded = true;

        GenerateFilters();

        StateHasChanged();

        await base.OnInitializedAsync();
    }

    public void OnOpenAddDrawer()
    {
        // The detail drawer leaves the viewed task in _taskEntry; a new task starts empty.
        _taskEntry = new TaskEntry();
        UiService.InvokeDrawer(new()
        {
            Component = typeof(Shared.Components.Drawers.TasksAddDrawer),
            Parameters = new Dictionary<string, object>
            {
                { "SelectedEntry", _taskEntry },
                { "OnAccept", EventCallback.Factory.Create(this, () => OnAccept()) },
                { "OnCancel", EventCallback.Factory.Create(this, OnCancel) }
            }
        });
    }

    public void OnOpenDetailDrawer(GridRowClickEventArgs rowClick)
    {
        // A search shows copies; the drawer edits the task of the backup with the clicked row's Id.
        var row = (TaskEntry)rowClick.Grid.GetDataItem(rowClick.VisibleIndex);
        // First throws if no task in the backup has the clicked row's Id.
        _taskEntry = _userTaskEntriesBackUp.SelectMany(u => u.Tasks).First(t => t.Id == row.Id);

        UiService.InvokeDrawer(new()
        {
            Component = typeof(Shared.Components.Drawers.TaskDetailDrawer),
            DrawerSize = EDrawerSize.Medium,
            Parameters = new Dictionary<string, object>
            {
                { "SelectedEntry", _taskEntry },
                { "OnAccept", EventCallback.Factory.Create(this, () => OnAccept(true)) },
                { "OnRemove", EventCallback.Factory.Create(this, OnRemove) },
                { "OnCancel", EventCallback.Factory.Create(this, OnCancel) }
            }
        });
    }

    private void GenerateFilters()
    {
        foreach (UserTaskEntry task in _userTaskEntriesBackUp)
        {
            _availableFilters.Add(new Filter<UserTaskEntry>
            {
                Label = task.User,
                FilterFunc = t => t.User == task.User,
                IsChecked = false
            });
        }
    }

    public void OnFiltersChanged(List<Filter<UserTaskEntry>> activeFilters)
    {
        _activeFilters = activeFilters;

        // Search runs before the filter here, while OnSearch filters first; both start from the
        // backup with the same search text and active filters.
        if (string.IsNullOrEmpty(SearchStringText))
        {
            _userTaskEntries = UiService.Filter(_userTaskEntriesBackUp, activeFilters);
        }
        else
        {
            var filteredEntries = UiService.Search(_userTaskEntriesBackUp, SearchStringText, false);

            _userTaskEntries = UiService.Filter(filteredEntries, activeFilters);
        }
    }

    private void OnSearch()
    {
        // With no active filter, the search covers the whole backup.
        if (_activeFilters.Count <= 0)
        {
            _userTaskEntries = UiService.Search(_userTaskEntriesBackUp, SearchStringText, false);
        }
        else
        {
            var filterdEntries = UiService.Filter(_userTaskEntriesBackUp, _activeFilters);

            _userTaskEntries = UiService.Search(filterdEntries, SearchStringText, false);
        }

        StateHasChanged();
    }

    private void OnAccept(bool isEdit = false)
    {
        if (isEdit)
            OnEdit();
        else
            OnAdd();

        // The reset comes after OnAdd or OnEdit, because both of them read _taskEntry.
        _taskEntry = new TaskEntry();
        UiService.InvokeDrawer(null);

        // The add or edit went into the backup; search and filter are applied to it again.
        OnSearch();

        StateHasChanged();
    }

    private void OnAdd(string message = "Aufgabe wurde erfolgreich hinzugefügt!")
    {
        // The group is matched by exact equality of User and AssignedTo. For example, if
        // AssignedTo is a user that has no group yet, index is -1 and a new group holding only
        // this task is added at the end.
        int index = _userTaskEntriesBackUp.FindIndex(t => t.User == _taskEntry.AssignedTo);

        if (index <= -1)
        {
            _userTaskEntriesBackUp.Add(new()
            {
                User = _taskEntry.AssignedTo,
                Tasks = [_taskEntry]
            });
        }
        else
        {
            _userTaskEntriesBackUp[index].Tasks.Add(_taskEntry);
        }

        UiService.InvokeAlert(new()
        {
            Message = message,
            Type = EAlertType.Success
        });
    }

    private void OnEdit()
    {
        // The task is found by Id in the group holding it and moved to the group of its current
        // AssignedTo; otherwise nothing changes and no alert is shown.
        int index = _userTaskEntriesBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);

        if (index > -1)
        {
            int idx = _userTaskEntriesBackUp[index].Tasks.FindIndex(t => t.Id == _taskEntry.Id);

            if (idx > -1)
            {
                // Removing the task first and then calling OnAdd moves it to the group of its
                // current AssignedTo. If the assignee is unchanged, the task ends up last in its
                // old group.
                _userTaskEntriesBackUp[index].Tasks.RemoveAt(idx);
                OnAdd("Aufgabe wurde erfolgreich bearbeitet!");
            }
        }

        StateHasChanged();
    }

    private void OnRemove()
    {
        // Only the first group that holds the Id is searched, and RemoveAll drops every task with
        // that Id from it. A group left empty stays in the list.
        int li = _userTaskEntriesBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);

        if (li > -1)
        {
            _userTaskEntriesBackUp[li].Tasks.RemoveAll(t => t.Id == _taskEntry.Id);

            UiService.InvokeAlert(new()
            {
                Message = "Aufgabe wurde erfolgreich entfernt!",
                Type = EAlertType.Success
            });

        }

        // The reset, the drawer close and the refresh run even when no task was found.
        _taskEntry = new TaskEntry();
        UiService.InvokeDrawer(null);
        OnSearch();
    }

    private void OnCancel()
    {
        // _taskEntry is left as it is. The next add drawer resets it, and the next detail drawer
        // replaces it.
        UiService.InvokeDrawer(null);
    }
}
