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
	/// with a fresh entry after accept or remove so the next add starts empty.
	/// </summary>
	private TaskEntry _taskEntry = new();
	public string SearchStringText = string.Empty;

	private List<Filter<ProjectTaskEntry>> _activeFilters = [];
	private readonly List<Filter<ProjectTaskEntry>> _availableFilters = [];

	protected override async Task OnInitializedAsync()
	{
		_projectTaskEntries = _projectTaskEntries.GenerateTestData(10, 1, 5, 2);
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
		// The as cast yields null for a row that is not a TaskEntry.
		_taskEntry = rowData!;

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
		// The list currently shown, which may be searched or filtered, becomes the base for every
		// later search and filter.
		_projectTaskEntriesBackUp = _projectTaskEntries;

		StateHasChanged();
	}

	private void OnAdd()
	{
		// Tasks are grouped by project name, not by project instance. An unknown name opens a new
		// group.
		var index = _projectTaskEntries.FindIndex(t => t.Project.Name == _taskEntry.Project.Name);

		if (index <= -1)
		{
			_projectTaskEntries.Add(
				new ProjectTaskEntry { Project = _taskEntry.Project, Tasks = [_taskEntry] }
			);
		}
		else
		{
			_projectTaskEntries[index].Tasks.Add(_taskEntry);
		}

		UiService.InvokeAlert(
			new Alert
			{
				Message = "Aufgabe wurde erfolgreich hinzugefügt!",
				Type = EAlertType.Success
			}
		);
	}

	private void OnEdit()
	{
		var index = _projectTaskEntries.FindIndex(t => t.Project.Name == _taskEntry.Project.Name);
		if (index > -1)
		{
			// The task is matched by Id within its project's group. If the project was changed in
			// the drawer, the old group is not searched.
			var target = _projectTaskEntries[index].Tasks.FindIndex(t => t.Id == _taskEntry.Id);

			if (target > -1)
			{
				_projectTaskEntries[index].Tasks[target] = _taskEntry;
				UiService.InvokeAlert(
					new Alert
					{
						Message = "Aufgabe wurde erfolgreich bearbeitet!",
						Type = EAlertType.Success
					}
				);
			}
		}

		StateHasChanged();
	}

	private void OnRemove()
	{
		// The group is found by Id, but List.Remove matches by Equals, so an equal instance must
		// be present for the task to be removed.
		var index = _projectTaskEntries.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);

		if (index > -1)
		{
			_projectTaskEntries[index].Tasks.Remove(_taskEntry);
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
	}

	private void OnCancel()
	{
		UiService.InvokeDrawer(null);
	}
}
