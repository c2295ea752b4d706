/*
 * Renders the HR area as a PageLayout with a fixed sub-navigation list and a view where
 * PathResolver picks the HR sub-page from _routes under the "/hr" prefix. A request for bare /hr
 * is redirected to /hr/overview during initialization.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Components.Router;
using System.Collections.Generic;

namespace DorlaBex.Pages;

[Authorize]
[Route("/hr/{*selectedPage}")]
public class HR : ComponentBase
{
	/// <summary>
	/// Catch-all segment after /hr/, for example "employees" for /hr/employees; it is null or empty
	/// for bare /hr.
	/// </summary>
	[Parameter] public string? selectedPage { get; set; }
	[Inject] private IStringLocalizer<Resource> Localizer { get; set; }
	[Inject] public NavigationManager NavigationManager { get; set; }
	
	/// <summary>
	/// Ids and routes are "hr/..." paths whose last segment matches a Path in _routes.
	/// </summary>
	public readonly List<SubNavigationItem> Subnavigation =
	[
		new() { Id = "hr/overview", Title = "Overview", Route = "hr/overview" },
		new() { Id = "hr/employees", Title = "EmployeeOverview", Route = "hr/employees" },
		new() { Id = "hr/hourrates", Title = "Hourrates", Route = "hr/hourrates" },
		new() { Id = "hr/houradministration", Title = "TimeSheetAdministration", Route = "hr/houradministration" },
		new() { Id = "hr/resourceplanning", Title = "ResourcePlanning", Route = "hr/resourceplanning" },
		new() { Id = "hr/absences", Title = "Absences", Route = "hr/absences" },
	];

	/// <summary>
	/// Relative paths; PathResolver receives the RoutePrefix "/hr" alongside them.
	/// </summary>
	private readonly List<Route> _routes =
	[
		new() { Path = "overview", Title = "Overview", Component = typeof(HRPages.Overview) },
		new() { Path = "employees", Title = "EmployeeOverview", Component = typeof(HRPages.EmployeeOverview) },
		new() { Path = "hourrates", Title = "Hourrates", Component = typeof(HRPages.HourRates) },
		new() { Path = "houradministration", Title = "TimeSheetAdministration", Component = typeof(HRPages.TimeSheetAdministration) },
		new() { Path = "resourceplanning", Title = "ResourcePlanning", Component = typeof(HRPages.ResourcePlanning) },
		new() { Path = "absences", Title = "Absences", Component = typeof(HRPages.Absences) },
	];

	protected override async Task OnInitializedAsync()
	{
		
		// When no sub-path is given, the page navigates on to the HR overview.
		if (string.IsNullOrEmpty(selectedPage))
		{
			// With forceLoad false, NavigateTo stays inside the running Blazor app instead of
			// reloading the page.
			NavigationManager.NavigateTo("/hr/overview", false);
		}
		
		await base.OnInitializedAsync();
	}
	
	/// <summary>
	/// Stores the id as the selected page and asks Blazor for a re-render.
	/// </summary>
	public void OnSelectionChanged(string id)
	{
		selectedPage = id;
		base.StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageLayout>(0);
		builder.AddAttribute(1, "SubNavigation", (RenderFragment)(navigation =>
		{
			navigation.OpenComponent<SubNavigationLayout>(2);
			navigation.AddAttribute(3, "Items", Subnavigation);
			// Passes the CSS custom property --offset-y, set to 0px, to the sub-navigation.
			navigation.AddAttribute(4, "Style", "--offset-y: 0px");
			navigation.CloseComponent();
		}));
		builder.AddAttribute(5, "View", (RenderFragment)(view =>
		{
			view.OpenComponent<PathResolver>(6);
			view.AddAttribute(7, "Routes", _routes);
			view.AddAttribute(8, "RoutePrefix", "/hr");
			view.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
