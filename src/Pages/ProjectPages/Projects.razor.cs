using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Layouts;

namespace DorlaBex.Pages.ProjectPages;

/// <summary>
/// The overview inside the Projects tab. The last segment of "projects/Projects/{addPath?}" names
/// the list it shows (AllProjects, Favourites, LastOpened, ProjectTemplates); without one it shows
/// its title.
/// </summary>
public class Projects : ComponentBase, IDisposable
{
	private readonly Dictionary<string, Type> _lists = new(StringComparer.OrdinalIgnoreCase)
	{
		[nameof(AllProjects)] = typeof(AllProjects),
		[nameof(Favourites)] = typeof(Favourites),
		[nameof(LastOpened)] = typeof(LastOpened),
		[nameof(ProjectTemplates)] = typeof(ProjectTemplates)
	};

	[Inject] private NavigationManager NavigationManager { get; set; }

	[Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; }

	protected override void OnInitialized()
	{
		// PathResolver keeps this component while only the last segment changes, so the change
		// of list is taken from the address itself.
		NavigationManager.LocationChanged += OnLocationChanged;
	}

	public void Dispose()
	{
		NavigationManager.LocationChanged -= OnLocationChanged;
	}

	private void OnLocationChanged(object sender, LocationChangedEventArgs e) => InvokeAsync(StateHasChanged);

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		string addPath = NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0].TrimEnd('/').Split('/').Last();
		if (_lists.TryGetValue(addPath, out Type list))
		{
			builder.OpenComponent(0, list);
			builder.CloseComponent();
		}
		else
		{
			builder.OpenComponent<ViewLayout>(1);
			builder.AddComponentParameter(2, nameof(ViewLayout.OffsetY), 7.5);
			builder.AddComponentParameter(3, nameof(ViewLayout.ViewHeadline), Localizer["Projects"].Value);
			builder.CloseComponent();
		}
	}
}
