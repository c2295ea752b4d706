using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Filter;
using DorlaBex.Shared.Components.Tasks;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;

namespace DorlaBex.Pages.TaskPages;

public partial class MyTasks : ComponentBase
{
	[Inject]
	private IStringLocalizer<Dalrevo.Resource>? Localizer { get; set; }
	
	private List<TaskColumnEntry> _taskColumnList = [];
	private List<TaskColumnEntry> _taskColumnListBackUp = [];
	
	private TaskEntry _taskEntry = new();	
	private TaskEntry? _draggedTask;
	private TaskEntry? _draggedOverTask;

	public string SearchStringText = string.Empty;
	private List<Filter<TaskColumnEntry>> _activeFilters = [];
	private readonly List<Filter<TaskColumnEntry>> _availableFilters = [];
	
	protected override async Task OnInitializedAsync()
	{
		_taskColumnList = ObjectExtension.GenerateTestData(_taskColumnList, 20, maxCollectionSize: 5);
		GenerateFilters();
		// Groups the generated columns so each status appears once, in enum order, before the
		// first render.
		MergeByStatus();
		// The generated tasks get random statuses; each takes the status of the column it stands
		// in, so drag, edit and the status menu find it there.
		_taskColumnList.ForEach(c => c.Tasks.ForEach(t => t.Status = c.Status));
		// The backup holds the merged columns of the view; drag, add and edit change it, and it
		// is what search and filter always start from.
		_taskColumnListBackUp = _taskColumnList;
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
			Parameters = new Dictionary<string, object>
			{
				{ "SelectedEntry", _taskEntry },
				{ "OnAccept", EventCallback.Factory.Create(this, () => OnAccept()) },
				{ "OnCancel", EventCallback.Factory.Create(this, OnCancel) }
			}
		});
	}
	public void OnOpenDetailDrawer(TaskEntry task)
	{
		// A search shows copies; the drawer edits the task in the backup.
		_taskEntry = FindInBackUp(task);
		UiService.InvokeDrawer(new DrawerOptions
		{
			Component = typeof(TaskDetailDrawer),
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

	private TaskEntry FindInBackUp(TaskEntry task) => _taskColumnListBackUp.SelectMany(c => c.Tasks).First(t => t.Id == task.Id);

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

		if (string.IsNullOrEmpty(SearchStringText))
		{
			_taskColumnList = UiService.Filter(_taskColumnListBackUp, activeFilters);
		}
		else
		{
			var searched = UiService.Search(_taskColumnListBackUp, SearchStringText);
			_taskColumnList = UiService.Filter(searched, activeFilters);
		}

		MergeByStatus();
	}

	void OnSearch()
	{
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

	public void OnDragStart((DragEventArgs args, TaskEntry draggedTask) dragData)
	{
		// The task stays in its column until it is dragged over a card: a browser ends the drag at
		// once when the dragged element leaves the page during dragstart. A search shows copies, so
		// the task in the backup is dragged.
		_draggedTask = FindInBackUp(dragData.draggedTask);
	}

	public void OnDrag((DragEventArgs args, TaskEntry draggedTask) dragData)
	{
	}

	public void OnDragO(DragEventArgs args)
	{
	}

	public void OnDragOver((DragEventArgs args, TaskEntry draggedTask) dragData)
	{
		// Drag-over fires repeatedly over the same card (and over the inserted dragged task);
		// returning early keeps the dragged task from being inserted more than once. Cards are
		// compared by Id, as a search renders new copies after each move.
		if (_draggedOverTask?.Id == dragData.draggedTask.Id || _draggedTask.Id == dragData.draggedTask.Id) return;
		
		Console.WriteLine("_draggedTask: " + _draggedTask.Id);
		Console.WriteLine("_draggedOverTask: " + _draggedOverTask?.Id);
		
		// Reached when the pointer moves onto a different card: the dragged task is taken out of
		// the backup column of its status (its own column first, later the one it was inserted into).
		_taskColumnListBackUp.Find(t => t.Status == _draggedTask.Status)?.Tasks.Remove(_draggedTask);

		{
			// The dragged task is inserted at the hovered card's index, so the hovered card moves
			// down one place, and takes the status of that card's column.
			_draggedOverTask = FindInBackUp(dragData.draggedTask);
			_draggedTask.Status = _draggedOverTask.Status;

			var draggedOverTaskStatusIndex = _taskColumnListBackUp.FindIndex(t => t.Status == _draggedOverTask.Status);
			var draggedOverTaskColumnEntryIndex =
				_taskColumnListBackUp[draggedOverTaskStatusIndex].Tasks.FindIndex(t => t.Id == _draggedOverTask.Id);

			_taskColumnListBackUp[draggedOverTaskStatusIndex].Tasks
				.Insert(draggedOverTaskColumnEntryIndex, _draggedTask);
			// The move went into the backup; search and filter are applied to it again.
			OnSearch();
			StateHasChanged();
		}
	}

	public void OnDragEnd((DragEventArgs args, TaskEntry draggedTask) dragData)
	{
		Console.WriteLine("_draggedTask End: " + _draggedTask.Id);
		Console.WriteLine("_draggedOverTask End: " + _draggedOverTask?.Id);
		// With no hovered card, nothing was moved, and the dragged task is still in its column.
			_draggedTask = null;
			_draggedOverTask = null;
			StateHasChanged();
	}
	
	private void MergeByStatus()
	{
		List<TaskColumnEntry> newList = [];
		foreach (var taskColumn in _taskColumnList)
		{
			var index = newList.FindIndex(t => t.Status == taskColumn.Status);
			// FindIndex returns -1 when no column with this status exists yet, so the column is
			// kept as is; later duplicates have their tasks appended to it.
			if (index <= -1)
			{
				newList.Add(taskColumn);
				continue;
			}

			// AddRange changes the Tasks list of the first column. Only the generated columns are
			// merged this way, before the backup is taken; the backup holds one column per status.
			newList[index].Tasks.AddRange(taskColumn.Tasks);
		}

		// Sorting by Status follows the enum's declared order, which sets the column order on
		// screen.
		_taskColumnList = newList.OrderBy(t => t.Status).ToList();
	}

	private void SortByOrderId()
	{
		List<TaskColumnEntry> newList = [];
		foreach (var taskColumnEntry in _taskColumnList)
		{
			taskColumnEntry.Tasks = taskColumnEntry.Tasks.OrderBy(e => e.OrderId).ToList();
			newList.Add(taskColumnEntry);
		}

		_taskColumnList = newList;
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
		var index = _taskColumnListBackUp.FindIndex(t => t.Status == _taskEntry.Status);
		// A new status gets its own column, added at the end and not sorted until the next merge.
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
		
		UiService.InvokeAlert(new Alert
		{
			Message = message,
			Type = EAlertType.Success
		});
	}

	private void OnEdit()
	{
		// The column is looked up by the task's Id, so a task whose status was changed in the
		// drawer is taken out of its old column and added to the column of its status.
		var taskColumnIndex = _taskColumnListBackUp.FindIndex(pT => pT.Tasks.FindIndex(t => t.Id == _taskEntry.Id) > -1);

		if (taskColumnIndex > -1)
		{
			var taskIndex = _taskColumnListBackUp[taskColumnIndex].Tasks.FindIndex(t => t.Id == _taskEntry.Id);	

			if (taskIndex > -1)
			{
				_taskColumnListBackUp[taskColumnIndex].Tasks.RemoveAt(taskIndex);
				OnAdd("Aufgabe wurde erfolgreich bearbeitet!");
			}
		}

		StateHasChanged();
	}
	
	private void OnRemove()
	{
		// The column is found by Id, and the task is removed by Id (a searched view shows copies).
		var taskColumnIndex = 
			_taskColumnListBackUp.FindIndex(pT => 
				pT.Tasks.FindIndex(t => 
					t.Id == _taskEntry.Id) > -1);	

		if (taskColumnIndex > -1)
		{
			_taskColumnListBackUp[taskColumnIndex].Tasks.RemoveAll(t => t.Id == _taskEntry.Id);
			
			UiService.InvokeAlert(new Alert
			{
				Message = "Aufgabe wurde erfolgreich entfernt!",
				Type = EAlertType.Success
			});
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
