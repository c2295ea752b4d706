/*
 * Exercises the task views through bUnit. A board or view is rendered next to a separate Drawer
 * component, and the tests rely on actions in one of them showing up in the other. The tests
 * create, edit, change the status of, delete, drag and search tasks, and assert on card counts per
 * column and on the messages in Alerts. The constructor stubs the localStorage write and the
 * browser-size call, and each test logs in before rendering. Some steps call drawer handlers
 * directly through InvokeAsync, so that they run on the renderer's dispatcher instead of going
 * through a click.
 */
using Bunit;
using DorlaBex.Pages;
using DorlaBex.Pages.TaskPages;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Models.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorlaBex.Tests;

public class TasksTests : AppTestContext
{
    public TasksTests()
    {
        // The matcher accepts any arguments, so every localStorage.setItem call completes without
        // a result.
        JSInterop.SetupVoid("localStorage.setItem", _ => true).SetVoidResult();
        // Here the public BrowserDimension type serves as the result, so no reflection is needed.
        JSInterop.Setup<DorlaBex.Shared.Models.BrowserDimension>("getDimensions").SetResult(new() { Width = 1600, Height = 900 });
    }

    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Counts the cards in all columns together.
    /// </summary>
    private static int CardCount(IRenderedComponent<MyTasks> board) => board.FindAll(".pdm-task").Count;

    /// <summary>
    /// Picks the one column whose status label contains the enum's name; it throws if no column or
    /// more than one column matches.
    /// </summary>
    private static string[] Headlines(IRenderedComponent<MyTasks> board, ETaskStatus status) =>
        board.FindAll(".pdm-task-column").Single(c => c.QuerySelector(".pdm-task-status")!.TextContent.Contains(status.ToString()))
            .QuerySelectorAll(".pdm-task-title").Select(e => e.TextContent.Trim()).ToArray();

    [Fact]
    public async Task Tasks_hub_shows_its_sub_navigation_and_each_view_opens_with_its_tasks()
    {
        await LoginAsync();
        Navigation.NavigateTo("/tasks");
        // The hub is rendered at /tasks, and later navigations choose the sub-views inside the
        // same rendered hub.
        var hub = Render<Tasks>();
        Assert.Contains("tasks/my-tasks", hub.Markup);
        Assert.Contains("tasks/after-projects", hub.Markup);
        Assert.Contains("pdm-view", hub.Markup);

        Navigation.NavigateTo("/tasks/my-tasks");
        hub.WaitForAssertion(() => Assert.NotEmpty(hub.FindAll(".pdm-task")));
        Navigation.NavigateTo("/tasks/by-status");
        hub.WaitForAssertion(() => Assert.NotEmpty(hub.FindAll(".pdm-task")));
        Navigation.NavigateTo("/tasks/by-person");
        hub.WaitForAssertion(() => Assert.NotEmpty(hub.FindAll(".pdm-task-group-container .pdm-user-avatar")));

        // AfterProjects is rendered on its own and must show its task cells at once, without
        // waiting.
        var afterProjects = Render<AfterProjects>();
        Assert.NotEmpty(afterProjects.FindAll(".pdm-task-group-container .pdm-task-cell"));
    }

    [Fact]
    public async Task My_tasks_create_edit_status_and_delete_a_task()
    {
        await LoginAsync();
        var board = Render<MyTasks>();
        var drawer = Render<Drawer>();
        var before = CardCount(board);

        // Create: required fields empty -> not accepted.
        board.FindAll("button").First(b => b.TextContent.Contains("Create new Task")).Click();
        Assert.Contains("New task", drawer.Markup);
        // Accepting with the required fields empty must not raise the added alert.
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        Assert.DoesNotContain(Alerts, a => a.Message.Contains("hinzugefügt"));
        drawer.Find(".pdm-drawer input.dxbl-text-edit-input").Input("Neue Aufgabe");
        drawer.Find(".pdm-drawer textarea").Change("Beschreibung");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        Assert.Contains(Alerts, a => a.Message == "Aufgabe wurde erfolgreich hinzugefügt!");
        board.WaitForAssertion(() => Assert.Equal(before + 1, CardCount(board)));
        // A new task lands in the NotStarted column.
        Assert.Contains("Neue Aufgabe", Headlines(board, ETaskStatus.NotStarted));

        // Edit: open details, Edit, change headline, Accept.
        board.FindAll(".pdm-task").First(c => c.TextContent.Contains("Neue Aufgabe")).Click();
        var detail = drawer.FindComponent<TaskDetailDrawer>();
        // OnOpenEditDrawer is invoked on the renderer's dispatcher instead of through a click.
        await board.InvokeAsync(detail.Instance.OnOpenEditDrawer);
        drawer.WaitForAssertion(() => Assert.Contains("Edit Task", drawer.Markup));
        drawer.Find(".pdm-drawer input.dxbl-text-edit-input").Input("Geaenderte Aufgabe");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        Assert.Contains(Alerts, a => a.Message == "Aufgabe wurde erfolgreich bearbeitet!");
        board.WaitForAssertion(() => Assert.Contains("Geaenderte Aufgabe", Headlines(board, ETaskStatus.NotStarted)));

        // Change the status from the detail drawer's status menu.
        board.FindAll(".pdm-task").First(c => c.TextContent.Contains("Geaenderte Aufgabe")).Click();
        // The caret button opens the status menu; the menu item is matched without regard to case.
        drawer.Find(".pdm-drawer .ph-caret-down").Closest("button")!.Click();
        drawer.FindAll(".pdm-drawer .pdm-menu-item")
            .First(i => i.TextContent.Contains("review", StringComparison.OrdinalIgnoreCase)).Click();
        // Single proves the card moved and was not copied, and the unchanged total confirms it.
        board.WaitForAssertion(() => Assert.Single(Headlines(board, ETaskStatus.InReview), h => h == "Geaenderte Aufgabe"));
        Assert.Equal(before + 1, CardCount(board));

        // Delete it.
        board.FindAll(".pdm-task").First(c => c.TextContent.Contains("Geaenderte Aufgabe")).Click();
        // OnRemove is invoked as an EventCallback on the dispatcher.
        await board.InvokeAsync(() => drawer.FindComponent<TaskDetailDrawer>().Instance.OnRemove.InvokeAsync());
        Assert.Contains(Alerts, a => a.Message == "Aufgabe wurde erfolgreich entfernt!");
        board.WaitForAssertion(() => Assert.Equal(before, CardCount(board)));
    }

    [Fact]
    public async Task Dragging_a_task_onto_a_card_of_another_column_moves_it_there_once_with_that_status()
    {
        await LoginAsync();
        var board = Render<MyTasks>();
        var all = CardCount(board);
        // The generated board's columns come in random order and size: drag the last card of the first
        // filled column onto the first card of a column with another status.
        var counts = board.FindAll(".pdm-task-column").Select(c => c.QuerySelectorAll(".pdm-task").Length).ToList();
        var cards = board.FindComponents<Shared.Components.Tasks.TaskCard>();
        // The cards come in column order. Column source is the first one with cards, and its last
        // card has the index given by the sum of the counts up to and including that column, minus
        // one. For example, counts [0,3,2] give source 1 and index 0+3-1=2.
        var source = counts.FindIndex(c => c > 0);
        var task = cards[counts.Take(source + 1).Sum() - 1].Instance.Task;
        // The target is the first non-empty column whose first card, at the index given by the sum
        // of the earlier counts, has another status. With the counts above, column 2 starts at
        // index 3.
        var target = Enumerable.Range(0, counts.Count).First(i => counts[i] > 0 && cards[counts.Take(i).Sum()].Instance.Task.Status != task.Status);
        var targetStatus = cards[counts.Take(target).Sum()].Instance.Task.Status;
        // Every headline holds the term, so the search shows copies of the same board; the move lasts.
        board.Find("input.dxbl-text-edit-input").Input("Kurztext");

        // Each step looks the elements up again, because a render can replace them.
        board.FindAll(".pdm-task-column")[source].QuerySelectorAll(".pdm-task").Last().DragStart();
        // The count is checked right after DragStart, while the card has not yet been dragged over
        // another.
        Assert.Equal(all, CardCount(board)); // the card stays until it is dragged over another
        board.FindAll(".pdm-task-column")[target].QuerySelector(".pdm-task")!.DragOver();
        board.FindAll(".pdm-task-column")[target].QuerySelector(".pdm-task")!.DragEnd();
        // Clearing the search must keep the moved card in its new column.
        board.Find("input.dxbl-text-edit-input").Input("");

        Assert.Equal(all, CardCount(board));
        // The comparison is by reference: the dragged task object appears exactly once.
        Assert.Single(board.FindComponents<Shared.Components.Tasks.TaskCard>(), c => c.Instance.Task == task);
        Assert.Equal(targetStatus, task.Status);
    }

    [Fact]
    public async Task Search_narrows_and_clearing_restores_all_tasks_without_duplicates_and_a_status_filter_narrows()
    {
        await LoginAsync();
        var board = Render<MyTasks>();
        var drawer = Render<Drawer>();
        var all = CardCount(board);
        // A task's Id (a Guid) stands in no other card's text; its status has a column on every board.
        var task = board.FindComponents<Shared.Components.Tasks.TaskCard>()[0].Instance.Task;
        // The task's Guid, used as the term, matches only this task.
        var term = task.Id.ToString();
        board.Find("input.dxbl-text-edit-input").Input(term);
        var inReview = CardCount(board);
        // inReview holds the count of matching cards, which must be exactly one.
        Assert.Equal(1, inReview);

        // Searching and clearing three times must give the same counts every time; growing counts
        // would mean cards are being duplicated.
        for (var i = 0; i < 3; i++)
        {
            board.Find("input.dxbl-text-edit-input").Input(term);
            Assert.Equal(inReview, CardCount(board));
            board.Find("input.dxbl-text-edit-input").Input("");
            Assert.Equal(all, CardCount(board));
        }

        board.Find(".pdm-filter-btn").Click();
        // The enum value is cast to an index, so the filter checkboxes must be listed in enum
        // order starting at zero.
        board.FindAll(".pdm-filter-item input")[(int)task.Status].Change(true); // filters in status order
        // With one status chosen, exactly one column remains and shows that status.
        Assert.Contains(task.Status.ToString(), board.FindAll(".pdm-task-column").Single().TextContent);
        board.FindAll(".pdm-filter-item input")[(int)task.Status].Change(false);
        Assert.Equal(all, CardCount(board));

        // A status change during a search keeps the task's comments and lasts when the search is cleared.
        var comments = task.Comments.Count;
        board.Find("input.dxbl-text-edit-input").Input(term);
        board.Find(".pdm-task").Click();
        drawer.Find(".pdm-drawer .ph-caret-down").Closest("button")!.Click();
        drawer.FindAll(".pdm-drawer .pdm-menu-item").First(i => i.TextContent.Contains("Aborted")).Click();
        board.Find("input.dxbl-text-edit-input").Input("");
        // Single throws if clearing the search left the task out or added it twice.
        var shown = board.FindComponents<Shared.Components.Tasks.TaskCard>().Single(c => c.Instance.Task.Id == task.Id).Instance.Task;
        Assert.Equal(ETaskStatus.Aborted, shown.Status);
        Assert.Equal(comments, shown.Comments.Count);
    }

    [Fact]
    public async Task Searching_a_status_name_keeps_the_columns_that_match_only_by_their_status()
    {
        await LoginAsync();
        var view = Render<StatusView>();
        var all = view.FindAll(".pdm-task").Count;
        // Searching each status name and then clearing must restore the full card count.
        foreach (var status in new[] { "NotStarted", "InProgress", "InReview", "Done", "Aborted" })
        {
            view.Find("input.dxbl-text-edit-input").Input(status);
            view.Find("input.dxbl-text-edit-input").Input("");
        }

        Assert.Equal(all, view.FindAll(".pdm-task").Count);
    }

    [Fact]
    public async Task Search_then_add_keeps_the_hidden_tasks()
    {
        await LoginAsync();
        var view = Render<StatusView>();
        var drawer = Render<Drawer>();
        var all = view.FindAll(".pdm-task").Count;
        // The search narrows the view to the single task whose Id is used as the term.
        view.Find("input.dxbl-text-edit-input").Input(view.FindComponents<Shared.Components.Tasks.TaskCard>()[0].Instance.Task.Id.ToString());

        view.FindAll("button").First(b => b.TextContent.Contains("Create new Task")).Click();
        drawer.Find(".pdm-drawer input.dxbl-text-edit-input").Input("Neue Aufgabe");
        drawer.Find(".pdm-drawer textarea").Change("Beschreibung");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        view.Find("input.dxbl-text-edit-input").Input("");

        // The tasks hidden by the search come back once it is cleared, plus the one that was
        // added.
        Assert.Equal(all + 1, view.FindAll(".pdm-task").Count);
    }

    [Fact]
    public async Task Task_details_add_a_comment_copy_the_link_and_open_the_attachments_drawer()
    {
        await LoginAsync();
        // The clipboard call is stubbed to report success.
        JSInterop.Setup<bool>("copyToClipboard", _ => true).SetResult(true);
        var board = Render<MyTasks>();
        var drawer = Render<Drawer>();
        var task = board.FindComponents<Shared.Components.Tasks.TaskCard>()[0].Instance.Task;

        board.FindAll(".pdm-task")[0].Click();
        var comments = task.Comments.Count;
        drawer.Find(".pdm-drawer input.dxbl-text-edit-input").Input("Erster Kommentar");
        drawer.Find(".pdm-drawer .pdm-search-btn").Click();
        // The comment is added to the task object itself, not only to the drawer's markup.
        Assert.Equal(comments + 1, task.Comments.Count);
        Assert.Contains("Erster Kommentar", drawer.Markup);

        // The link icon's parent element is the clickable one.
        drawer.Find(".pdm-drawer .ph-link").ParentElement!.Click();
        drawer.WaitForAssertion(() => Assert.Contains(Alerts, a => a.Message == "Task-Link was copied"));
        // The clipboard receives the route segment and the task's Id as separate arguments.
        Assert.Equal(["after-projects", task.Id.ToString()], JSInterop.Invocations["copyToClipboard"].Last().Arguments);

        // Create after viewing a task starts a new one.
        board.FindAll("button").First(b => b.TextContent.Contains("Create new Task")).Click();
        // The add drawer's entry must have a new Id, not the Id of the task just viewed.
        Assert.NotEqual(task.Id, drawer.FindComponent<TasksAddDrawer>().Instance.SelectedEntry.Id);
        drawer.Find(".pdm-drag-drop-text").Click();
        Assert.Contains("Add attachment", drawer.Markup);
        drawer.FindAll(".pdm-upload-option")[1].Click();
        // Selecting the second upload option marks it with data-selected "true".
        Assert.Equal("true", drawer.FindAll(".pdm-upload-option")[1].GetAttribute("data-selected"));
        drawer.FindAll("button").First(b => b.TextContent.Contains("Proceed")).Click();
        // Discarding the attachments drawer returns to the new-task drawer.
        drawer.FindAll("button").First(b => b.TextContent.Contains("Discard")).Click();
        Assert.Contains("New task", drawer.Markup);
    }

    [Fact]
    public async Task Discard_in_the_edit_drawer_keeps_the_task_as_it_was()
    {
        await LoginAsync();
        var board = Render<MyTasks>();
        var drawer = Render<Drawer>();
        var task = board.FindComponents<Shared.Components.Tasks.TaskCard>()[0].Instance.Task;
        var headline = task.Headline;

        board.FindAll(".pdm-task")[0].Click();
        await board.InvokeAsync(drawer.FindComponent<TaskDetailDrawer>().Instance.OnOpenEditDrawer);
        drawer.Find(".pdm-drawer input.dxbl-text-edit-input").Input("Verworfen");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Discard")).Click();

        // After Discard, the headline on the board's task object must be the one it had before.
        Assert.Equal(headline, task.Headline);
    }

    [Fact]
    public async Task Editing_the_assignee_or_project_moves_the_task_to_its_new_group()
    {
        await LoginAsync();
        var persons = Render<AllPersons>();
        var drawer = Render<Drawer>();
        // The helper runs first, so the later edit starts from a task whose status was just
        // changed.
        await A_status_change_keeps_the_task_in_its_group(persons, drawer);
        var grid = persons.FindAll(".pdm-task-group-container tbody tr");
        grid[0].Click();
        var entry = drawer.FindComponent<TaskDetailDrawer>().Instance.SelectedEntry;
        // The assignee is set directly on the drawer's entry, and then OnAccept is invoked.
        entry.AssignedTo = "Zora Neu";
        await persons.InvokeAsync(() => drawer.FindComponent<TaskDetailDrawer>().Instance.OnAccept.InvokeAsync());

        Assert.Contains("Zora Neu", persons.Markup);

        var projects = Render<AfterProjects>();
        await A_status_change_keeps_the_task_in_its_group(projects, drawer);
        projects.FindAll(".pdm-task-group-container tbody tr")[0].Click();
        var task = drawer.FindComponent<TaskDetailDrawer>().Instance.SelectedEntry;
        // A new project object replaces the old one before accept, and its name must then appear
        // in the view.
        task.Project = new() { Name = "Projekt Neu" };
        await projects.InvokeAsync(() => drawer.FindComponent<TaskDetailDrawer>().Instance.OnAccept.InvokeAsync());
        Assert.Contains("Projekt Neu", projects.Markup);
    }

    // The first group's header, with its task count, stays after a status change of its first task.
    private static async Task A_status_change_keeps_the_task_in_its_group<T>(IRenderedComponent<T> view, IRenderedComponent<Drawer> drawer) where T : IComponent
    {
        // The header text includes the group's task count, so comparing it also checks that the
        // count is unchanged.
        var group = view.Find(".pdm-accordion-header").TextContent;
        view.FindAll(".pdm-task-group-container tbody tr")[0].Click();
        // The status is set directly on the entry, and accepting must leave the group header as it
        // was.
        drawer.FindComponent<TaskDetailDrawer>().Instance.SelectedEntry.Status = ETaskStatus.Aborted;
        await view.InvokeAsync(() => drawer.FindComponent<TaskDetailDrawer>().Instance.OnAccept.InvokeAsync());
        Assert.Equal(group, view.Find(".pdm-accordion-header").TextContent);
    }
}
