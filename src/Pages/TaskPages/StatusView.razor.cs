using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Pages.TaskPages
{
	public partial class StatusView : ComponentBase
	{
		[Inject]private IStringLocalizer<Resource> Localizer { get; set; } = null!;

		private List<TaskColumnEntry> _taskColumnListBackUp = new();
		private List<TaskColumnEntry> _taskColumnList = new();
		public string SearchStringText = string.Empty;

		private TaskEntry _taskEntry = new();

		private List<Filter<TaskColumnEntry>> _activeFilters = [];
		private readonly List<Filter<TaskColumnEntry>> _availableFilters = [];


		/*******************************************************************
		* Methods
		******************************************************************/
		protected override async Task OnInitializedAsync()
		{
			_taskColumnList = _taskColumnList.GenerateTestData(20, 1, 5, 2);
			// Merge before taking the backup so that search and filter results regroup from single
			// columns.
			MergeByStatus();
			// The generated tasks get random statuses; each takes the status of the column it
			// stands in, so an edit keeps it there.
			_taskColumnList.ForEach(c => c.Tasks.ForEach(t => t.Status = c.Status));
			
			// Later searches and filters start from this merged list, so every status appears in
			// only one column.
			_taskColumnListBackUp = _taskColumnList;
			GenerateFilters();
			StateHasChanged();
			await base.OnInitializedAsync();
		}

		public void OnOpenAddDrawer()
		{
			// The detail drawer leaves the viewed task in _taskEntry; a new task starts empty.
			_taskEntry = new TaskEntry();
			UiService.InvokeDrawer(new DrawerOptions
			{
				Component = typeof(TasksAddDrawer),
				Parameters = new Dictionary<string, object?>
				{
					{"SelectedEntry", _taskEntry},
					{"OnAccept", EventCallback.Factory.Create(this, () => OnAccept())},
					{"OnCancel", EventCallback.Factory.Create(this, OnCancel)}
				}
			});
		}

		/// <summary>
		/// The drawer receives the task of the backup with this Id (a search shows copies), so its
		/// edits reach it before OnAccept runs.
		/// </summary>
		public void OnOpenDetailDrawer(TaskEntry task)
		{
			_taskEntry = _taskColumnListBackUp.SelectMany(c => c.Tasks).First(t => t.Id == task.Id);
			UiService.InvokeDrawer(new DrawerOptions
			{
				Component = typeof(TaskDetailDrawer),
				DrawerSize = EDrawerSize.Medium,
				Parameters = new Dictionary<string, object?>
				{
					{"SelectedEntry", _taskEntry},
					{"OnAccept", EventCallback.Factory.Create(this, () => OnAccept(true))},
					{"OnRemove", EventCallback.Factory.Create(this, OnRemove)},
					{"OnCancel", EventCallback.Factory.Create(this, OnCancel)}
				}
			});
		}

		/// <summary>
		/// Adds one unchecked filter for each status, in enum order, each matching columns with
		/// that status.
		/// </summary>
		private void GenerateFilters()
		{
			foreach (ETaskStatus status in Enum.GetValues(typeof(ETaskStatus)))
			{
				_availableFilters.Add(new Filter<TaskColumnEntry>
				{
					Label = status.ToString(),
					FilterFunc = t => t.Status == status,
					IsChecked = false
				});
			}
		}

		public void OnFiltersChanged(List<Filter<TaskColumnEntry>> activeFilters)
		{
			_activeFilters = activeFilters;
			// With no search text only the filters apply; otherwise the search runs first and the
			// filters narrow its result.
			if (String.IsNullOrEmpty(SearchStringText))
			{
				_taskColumnList = UiService.Filter(_taskColumnListBackUp, activeFilters);
			}
			else
			{
				var filteredAndSearchedNetworks = UiService.Search(_taskColumnListBackUp, SearchStringText);
				_taskColumnList = UiService.Filter(filteredAndSearchedNetworks, activeFilters);
			}

			MergeByStatus();
		}
		
		private void OnSearch()
		{
			// With no active filters only the search applies; otherwise filter first, then search.
			if (_activeFilters.Count <= 0)
			{
				_taskColumnList = UiService.Search(_taskColumnListBackUp, SearchStringText);
			}
			else
			{
				var filtered = UiService.Filter(_taskColumnListBackUp, _activeFilters);
				_taskColumnList = UiService.Search(filtered, SearchStringText);
			}
			MergeByStatus();
		}

		/// <summary>
		/// Folds columns with equal status into the first one and sorts by enum value. Example:
		/// Open[a], Done[b], Open[c] becomes Open[a,c], Done[b]. The first column's task list is
		/// extended in place.
		/// </summary>
		private void MergeByStatus()
		{
			List<TaskColumnEntry> mergeList = new List<TaskColumnEntry>();
			foreach (TaskColumnEntry taskColumn in _taskColumnList)
			{
				int index = mergeList.FindIndex(t => t.Status == taskColumn.Status);
				if (index <= -1)
				{
					mergeList.Add(taskColumn);
				}
				else
				{
					mergeList[index].Tasks.AddRange(taskColumn.Tasks);
				}
			}
			_taskColumnList = mergeList.OrderBy(t => t.Status).ToList();
		}

		private void OnAccept(bool isEdit = false)
		{
			if (isEdit)
				OnEdit();
			else
				OnAdd();
			
			// A fresh entry keeps the next add drawer from reusing the accepted one.
			_taskEntry = new TaskEntry();
			UiService.InvokeDrawer(null);
			// The add or edit went into the backup; search and filter are applied to it again.
			OnSearch();
			StateHasChanged();
		}

		private void OnAdd(string message = "Aufgabe wurde erfolgreich hinzugefügt!")
		{
			int index = _taskColumnListBackUp.FindIndex(t => t.Status == _taskEntry.Status);
			if (index <= -1)
			{
				_taskColumnListBackUp.Add(new TaskColumnEntry
				{
					Status = _taskEntry.Status,
					Tasks = [_taskEntry]
				});
			}
			else
			{
				_taskColumnListBackUp[index].Tasks.Add(_taskEntry);
			}
			UiService.InvokeAlert(new Alert{Message = message, Type = Shared.Enums.EAlertType.Success});
		}

		private void OnEdit()
		{
			// Looks for the column holding the task's Id, so a task whose status was changed is
			// taken out of its old column and added to the column of its status; if no task
			// matches, nothing changes and no alert is shown.
			int index = _taskColumnListBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);
			if (index > -1)
			{
				int taskIndex = _taskColumnListBackUp[index].Tasks.FindIndex(t => t.Id == _taskEntry.Id);
				if (taskIndex > -1)
				{
					_taskColumnListBackUp[index].Tasks.RemoveAt(taskIndex);
					OnAdd("Aufgabe wurde erfolgreich bearbeitet!");
				}
			}
			StateHasChanged();
		}

		private void OnRemove()
		{
			// Finds the column by task Id and removes by Id (a searched view shows copies).
			int taskColumnIndex = _taskColumnListBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);
			if (taskColumnIndex > -1)
			{
				_taskColumnListBackUp[taskColumnIndex].Tasks.RemoveAll(t => t.Id == _taskEntry.Id);
				UiService.InvokeAlert(new Alert{Message = "Aufgabe wurde erfolgreich entfernt!", Type = Shared.Enums.EAlertType.Success});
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
}
