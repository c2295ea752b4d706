/*
 * Serves the authorized task area at /tasks and its sub-paths by rendering PageLayout with two
 * slots. One slot holds a SubNavigationLayout fed by the Subnavigation list, and the other holds a
 * PathResolver fed by the _routes table with the prefix "/tasks". Subnavigation entries carry
 * paths that include the leading "tasks" segment, while _routes paths are relative to the prefix,
 * so a moved sub-page needs its path changed in each list where it appears. On initialization, an
 * empty or missing sub-path triggers a client-side navigation to "/tasks" before the base
 * initializer runs.
 */
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Pages.TaskPages;

namespace DorlaBex.Pages;

[Authorize]
[Route("/tasks/{*selectedPage}")]
public class Tasks : ComponentBase
{
    [Inject]
    public HttpClient HttpClient { get; set; } = default!;
        
    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;
    
    [Inject] 
    private IStringLocalizer<Resource> Localizer { get; set; } = default!;

    /// <summary>
    /// Holds the catch-all remainder of the URL after /tasks, and OnInitializedAsync tests it for
    /// null or empty.
    /// </summary>
    [Parameter]
    public string? selectedPage { get; set; } = default!;

    /// <summary>
    /// This public field is handed as-is to SubNavigationLayout. Each Title is a resource key name,
    /// Id repeats Route, and Route is written with its leading "tasks" segment rather than relative
    /// to a prefix.
    /// </summary>
    public readonly List<SubNavigationItem> Subnavigation =
    [
        new()
        {
            Title = nameof(Resource.macro_tasks),
            Route = "tasks",
            Id    = "tasks"
        },
        new() { Title = nameof(Resource.MyTasks), Route = "tasks/my-tasks", Id = "tasks/my-tasks" },
        new() { Title = nameof(Resource.StatusView), Route = "tasks/by-status", Id = "tasks/by-status" },
        new() { Title = nameof(Resource.AllPersons), Route = "tasks/by-person", Id = "tasks/by-person" },
        new() { Title = nameof(Resource.AfterProjects), Route = "tasks/after-projects", Id = "tasks/after-projects" }
    ];

    /// <summary>
    /// Paths are relative to "/tasks" (the RoutePrefix). The SprintView title is a literal string, unlike the others,
    /// which are resource key names.
    /// </summary>
    private readonly List<Route> _routes =
    [
        new()
        {
            // The empty Path is the hub shown at /tasks itself, with no sub-path.
            Component = typeof(TasksHub),
            Path = "",
            Title = nameof(Resource.main_page_vtitle_tasks)
        },
        new() { Component = typeof(MyTasks), Path = "my-tasks", Title = nameof(Resource.MyTasks) },
        new() { Component = typeof(StatusView), Path = "by-status", Title = nameof(Resource.StatusView) },
        new() { Component = typeof(AllPersons), Path = "by-person", Title = nameof(Resource.AllPersons) },
                
        new()
        {
            Component = typeof(SprintView),
            Path = "sprints/{sprintId:int}",
            Title = "SprintView"
        },
        new()
        {
            Component = typeof(OpenTasks),
            Path = "admin",
            Title = nameof(Resource.tasks_admin_page_title)
        },
        new()
        {
            Component = typeof(CommentBacklog),
            Path = "support/hintlist",
            Title = nameof(Resource.tasks_comment_backlog_page_title)
        },

        new()
        {
            Component = typeof(AllOpenSprints),
            Path = "support/open-sprints",
            Title = nameof(Resource.tasks_open_sprints_page_title)
        },
        new()
        {
            Component = typeof(CreateTask),
            Path = "issues/create",
            Title = nameof(Resource.tasks_create_page_title)
        },
        new()
        {
            Component = typeof(DeleteTasks),
            Path = "issues/delete-task",
            Title = nameof(Resource.tasks_delete_page_title)
        },
        new()
        {
            Component = typeof(SprintHandling),
            Path = "support/sprint-handling",
            Title = nameof(Resource.tasks_sprint_page_title)
        }
    ];

    /// <summary>
    /// Runs once when this component instance is first initialized, not on later parameter changes.
    /// So the check below sees only the sub-path present when the component first loads.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (string.IsNullOrEmpty(selectedPage))
        {
            // forceLoad: false keeps this navigation inside the Blazor router instead of reloading
            // the page from the server.
            NavigationManager.NavigateTo("/tasks", forceLoad: false);
        }
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Sequence numbers 0 to 8 must stay fixed and unique for render diffing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<PageLayout>(0);
        __builder.AddAttribute(1, "SubNavigation", (RenderFragment)delegate (RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<SubNavigationLayout>(2);
            __builder2.AddComponentParameter(3, "Items", Subnavigation);
            // A raw inline style string that sets the CSS custom property --offset-y to zero for
            // the sub-navigation.
            __builder2.AddComponentParameter(4, "Style", "--offset-y: 0px");
            __builder2.CloseComponent();
        });
        // The resolver goes in the View slot, as a fragment separate from the SubNavigation one,
        // so PageLayout receives the navigation bar and the routed sub-page independently.
        __builder.AddAttribute(5, "View", (RenderFragment)delegate (RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<PathResolver>(6);
            __builder2.AddComponentParameter(7, "Routes", _routes);
            // This must match the "/tasks" in the Route attribute, so the template
            // "sprints/{sprintId:int}" is reached as, for example, /tasks/sprints/12.
            __builder2.AddComponentParameter(8, "RoutePrefix", "/tasks");
            __builder2.CloseComponent();
        });
        __builder.CloseComponent();
    }
}
