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

/// <summary>
/// The catch-all route lets any /hr sub-path reach this page, and the path is passed in through
/// selectedPage.
/// </summary>
[Authorize]
[Route("/hr/{*selectedPage}")]
public class HR : ComponentBase
{
	[Parameter] public string? selectedPage { get; set; }
	[Inject] private IStringLocalizer<Resource> Localizer { get; set; }
	[Inject] public NavigationManager NavigationManager { get; set; }
	
	public readonly List<SubNavigationItem> Subnavigation =
	[
	];

	private readonly List<Route> _routes =
	[
	];

	protected override async Task OnInitializedAsync()
	{
		
		// When no sub-path is given, the page navigates to /hr, which resolves to the same route.
		if (string.IsNullOrEmpty(selectedPage))
		{
			NavigationManager.NavigateTo("/hr", false);
		}
		
		await base.OnInitializedAsync();
	}
	
	public void OnSelectionChanged(string id)
	{
		// Only the local field changes; the URL stays as it is.
		selectedPage = id;
		base.StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageLayout>(0);
		builder.AddAttribute(1, "SubNavigation", (RenderFragment)(navigation =>
		{
			navigation.OpenComponent<SubNavigationLayout>(2);
			navigation.AddAttribute(3, "Items", (IEnumerable<SubNavigationItem>)Subnavigation);
			// Sets the offset to zero for this page's sub-navigation.
			navigation.AddAttribute(4, "Style", "--offset-y: 0px");
			navigation.CloseComponent();
		}));
		builder.AddAttribute(5, "View", (RenderFragment)(view =>
		{
			view.OpenComponent<PathResolver>(6);
			view.AddAttribute(7, "Routes", _routes);
			view.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
