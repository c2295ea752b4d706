using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Pages.TaskPages;

public partial class AfterProjects : ComponentBase
{
	[Inject]
	private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;

	private List<ProjectTaskEntry> _projectTaskEntries = [];
	private List<ProjectTaskEntry> _projectTaskEntriesBackUp = [];

	/// <summary>
	/// This one instance is handed to whichever drawer is open and edited there. It is replaced
	/// with a fresh entry after accept or remove, and when the add drawer opens.
	/// </summary>
	private TaskEntry _taskEntry = new();
	public string SearchStringText = string.Empty;

	private List<Filter<ProjectTaskEntry>> _activeFilters = [];
	private readonly List<Filter<ProjectTaskEntry>> _availableFilters = [];

	protected override async Task OnInitializedAsync()
	{
		_projectTaskEntries = _projectTaskEntries.GenerateTestData(10, 1, 5, 2);
		// The generated tasks get random projects; each takes its group's project, so an edit
		// keeps it in that group.
		_projectTaskEntries.ForEach(p => p.Tasks.ForEach(t => t.Project = p.Project));
		// This assigns the same list instance, so until a search or filter replaces
		// _projectTaskEntries, both fields change together.
		_projectTaskEntriesBackUp = _projectTaskEntries;

		// First() throws if no project entries were generated. Only the first group starts
		// expanded.
		_projectTaskEntries.First().IsExpanded = true;

		GenerateFilters();
		StateHasChanged();

		await base.OnInitializedAsync();
	}

	public void OnOpenAddDrawer()
	{
		// The detail drawer leaves the viewed task in _taskEntry; a new task starts empty.
		_taskEntry = new TaskEntry();
		UiService.InvokeDrawer(
			new DrawerOptions
			{
				Component = typeof(TasksAddDrawer),
				Parameters = new Dictionary<string, object?>
				{
					{ "SelectedEntry", _taskEntry },
					{ "OnAccept", EventCallback.Factory.Create(this, () => OnAccept()) },
					{ "OnCancel", EventCallback.Factory.Create(this, OnCancel) }
				}
			}
		);
	}

	public void OnOpenDetailDrawer(GridRowClickEventArgs rowClick)
	{
		var rowData = rowClick.Grid.GetDataItem(rowClick.VisibleIndex) as TaskEntry;
		// A search shows copies; the drawer edits the task of the backup with the row's Id.
		_taskEntry = _projectTaskEntriesBackUp.SelectMany(p => p.Tasks).First(t => t.Id == rowData!.Id);

		UiService.InvokeDrawer(
			new DrawerOptions
			{
				Component = typeof(TaskDetailDrawer),
				DrawerSize = EDrawerSize.Medium,
				Parameters = new Dictionary<string, object?>
				{
					{ "SelectedEntry", _taskEntry },
					{ "OnAccept", EventCallback.Factory.Create(this, () => OnAccept(true)) },
					{ "OnRemove", EventCallback.Factory.Create(this, OnRemove) },
					{ "OnCancel", EventCallback.Factory.Create(this, OnCancel) }
				}
			}
		);
	}

	private void GenerateFilters()
	{
		// One filter is made per project entry, matched by project name. Two entries with the same
		// name give two filters with the same label.
		foreach (var task in _projectTaskEntriesBackUp)
		{
			_availableFilters.Add(
				new Filter<ProjectTaskEntry>
				{
					Label = task.Project.Name,
					FilterFunc = t => t.Project.Name == task.Project.Name,
					IsChecked = false
				}
			);
		}
	}

	public void OnFiltersChanged(List<Filter<ProjectTaskEntry>> activeFilters)
	{
		_activeFilters = activeFilters;

		// The search runs first on the full base list, and the active filters then narrow its
		// result. OnSearch applies the two in the opposite order.
		if (string.IsNullOrEmpty(SearchStringText))
		{
			_projectTaskEntries = UiService.Filter(_projectTaskEntriesBackUp, activeFilters);
		}
		else
		{
			var filtered = UiService.Search(_projectTaskEntriesBackUp, SearchStringText);
			_projectTaskEntries = UiService.Filter(filtered, activeFilters);
		}
	}

	private void OnSearch()
	{
		if (_activeFilters.Count <= 0)
		{
			_projectTaskEntries = UiService.Search(
				_projectTaskEntriesBackUp,
				SearchStringText
			);
		}
		else
		{
			var filtered = UiService.Filter(_projectTaskEntriesBackUp, _activeFilters);
			_projectTaskEntries = UiService.Search(filtered, SearchStringText);
		}

		StateHasChanged();
	}

	private void OnAccept(bool isEdit = false)
	{
		if (isEdit)
			OnEdit();
		else
			OnAdd();

		_taskEntry = new TaskEntry();
		UiService.InvokeDrawer(null);
		// The add or edit went into the backup; search and filter are applied to it again.
		OnSearch();

		StateHasChanged();
	}

	private void OnAdd(string message = "Aufgabe wurde erfolgreich hinzugefügt!")
	{
		// Tasks are grouped by project name, not by project instance. An unknown name opens a new
		// group.
		var index = _projectTaskEntriesBackUp.FindIndex(t => t.Project.Name == _taskEntry.Project.Name);

		if (index <= -1)
		{
			_projectTaskEntriesBackUp.Add(
				new ProjectTaskEntry { Project = _taskEntry.Project, Tasks = [_taskEntry] }
			);
		}
		else
		{
			_projectTaskEntriesBackUp[index].Tasks.Add(_taskEntry);
		}

		UiService.InvokeAlert(
			new Alert
			{
				Message = message,
				Type = EAlertType.Success
			}
		);
	}

	private void OnEdit()
	{
		var index = _projectTaskEntriesBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);
		if (index > -1)
		{
			// The task is matched by Id in the group holding it. If the project was changed in
			// the drawer, it is added to the group of its new project.
			var target = _projectTaskEntriesBackUp[index].Tasks.FindIndex(t => t.Id == _taskEntry.Id);

			if (target > -1)
			{
				_projectTaskEntriesBackUp[index].Tasks.RemoveAt(target);
				OnAdd("Aufgabe wurde erfolgreich bearbeitet!");
			}
		}

		StateHasChanged();
	}

	private void OnRemove()
	{
		// The group is found by Id and the task removed by Id (a searched view shows copies).
		var index = _projectTaskEntriesBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);

		if (index > -1)
		{
			_projectTaskEntriesBackUp[index].Tasks.RemoveAll(t => t.Id == _taskEntry.Id);
			UiService.InvokeAlert(
				new Alert
				{
					Message = "Aufgabe wurde erfolgreich entfernt!",
					Type = EAlertType.Success
				}
			);
		}

		_taskEntry = new TaskEntry();
		UiService.InvokeDrawer(null);
		OnSearch();
	}

	private void OnCancel()
	{
		UiService.InvokeDrawer(null);
	}
}
