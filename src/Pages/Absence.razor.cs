/*
 * Renders the absence section as an authorized, routable page. It builds a PageLayout with two
 * slots. The SubNavigation slot holds a SubNavigationLayout listing three entries. The View slot
 * holds a PathResolver that is given three routes and the "/absence" prefix. When the catch-all
 * segment is empty on first initialization, the page navigates to the time-tracking entry.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Views.Absence;

namespace DorlaBex.Pages;

[Authorize]
[Route("/absence/{*selectedPage}")]
public class Absence : ComponentBase
{
    /// <summary>
    /// Each Id and Route is "absence/" followed by a Path from _routes, so both lists must change
    /// together when an entry is added.
    /// </summary>
    public readonly List<SubNavigationItem> Subnavigation =
    [
        new() { Title = "Time Tracking", Route = "absence/time-tracking", Id = "absence/time-tracking" },
        new() { Title = "Extra-Costs", Route = "absence/extra-costs", Id = "absence/extra-costs" },
        new() { Title = "Vacation", Route = "absence/vacation", Id = "absence/vacation" }
    ];

    /// <summary>
    /// Each Path is relative to the "/absence" prefix passed with this list, and Component is the
    /// view type paired with that path.
    /// </summary>
    private readonly List<Route> _routes =
    [
        new() { Component = typeof(AbsenceTimeTrackingView), Path = "time-tracking", Title = "Time Tracking" },
        new() { Component = typeof(AbsenceExtraCostsView), Path = "extra-costs", Title = "Extra-Costs" },
        new() { Component = typeof(AbsenceVacationView), Path = "vacation", Title = "Vacation" }
    ];

    [Inject]
    public NavigationManager NavigationManager { get; set; }

    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; }

    /// <summary>
    /// Bound from the catch-all segment, so "/absence/vacation" yields "vacation" and a bare
    /// "/absence" leaves it null or empty.
    /// </summary>
    [Parameter]
    public string selectedPage { get; set; }

    protected override async Task OnInitializedAsync()
    {
        if (string.IsNullOrEmpty(selectedPage))
        {
            // forceLoad false keeps the navigation client-side, and replace false pushes a new
            // history entry instead of overwriting the bare "/absence" one.
            NavigationManager.NavigateTo("/absence/time-tracking", false, false);
        }

        await base.OnInitializedAsync();
    }

    public void OnSelectionChanged(string id)
    {
        // Assigning a parameter property does not schedule a render by itself, hence the explicit
        // StateHasChanged.
        selectedPage = id;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageLayout>(0);
        // Sequence numbers 0 to 8 must stay fixed per call site so the renderer can diff frames;
        // renumbering changes how updates are matched.
        builder.AddAttribute(1, "SubNavigation", (RenderFragment)(navigationBuilder =>
        {
            navigationBuilder.OpenComponent<SubNavigationLayout>(2);
            navigationBuilder.AddComponentParameter(3, "Items", Subnavigation);
            navigationBuilder.AddComponentParameter(4, "Style", "--offset-y: 0px");
            navigationBuilder.CloseComponent();
        }));
        // The View slot receives the route list together with the prefix that its Paths are
        // relative to.
        builder.AddAttribute(5, "View", (RenderFragment)(viewBuilder =>
        {
            viewBuilder.OpenComponent<PathResolver>(6);
            viewBuilder.AddComponentParameter(7, "Routes", _routes);
            viewBuilder.AddComponentParameter(8, "RoutePrefix", "/absence");
            viewBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
