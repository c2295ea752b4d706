/*
 * Routed Blazor page under /projects that shows a DevExpress tab strip. The first tab is a fixed
 * overview with sub-navigation, a search box, a customer list and a nested PathResolver that maps
 * the rest of the URL to project pages. Further tabs are added in three ways: ProjectService
 * pushes project tabs through a subscription, the search box adds search tabs, and the trailing
 * add tab creates new-project tabs. All tab changes go through TabUtils, which gets the shared
 * _tabs list, _activeTabIndex by reference and StateHasChanged. The subscription is opened in
 * OnInitializedAsync and released in Dispose.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

// ReSharper disable ArrangeMethodOrOperatorBody

namespace DorlaBex.Pages;

[Authorize]
[Microsoft.AspNetCore.Components.Route("/projects/{*selectedPage}")]
public class Projects : ComponentBase, IDisposable
{
	/// <summary>
	/// Holds the name of the active tab, as set by UpdatePageTitle.
	/// </summary>
	private string _pageTitle;
	/// <summary>
	/// Position in _tabs of the tab shown. The default of 0 points at the overview tab that _tabs
	/// starts with.
	/// </summary>
	private int _activeTabIndex;

	/// <summary>
	/// Entries for the overview's sub-navigation. Id and Route are the same path, and each path
	/// starts with projects/Projects/, the segment that the Projects entries in Routes match.
	/// </summary>
	private readonly List<SubNavigationItem> _overviewSubNavigationItems = new()
	{
		new() { Id = "projects/Projects/AllProjects", Title = "AllProjects", IconClass = "ph-thin ph-folders", Route = "projects/Projects/AllProjects" },
		new() { Id = "projects/Projects/Favourites", Title = "Favourites", IconClass = "ph-thin ph-bookmark-simple", Route = "projects/Projects/Favourites" },
		new() { Id = "projects/Projects/LastOpened", Title = "LastOpened", IconClass = "ph-thin ph-clock-counter-clockwise", Route = "projects/Projects/LastOpened" },
		new() { Id = "projects/Projects/ProjectTemplates", Title = "ProjectTemplate", IconClass = "ph-thin ph-copy", Route = "projects/Projects/ProjectTemplates" }
	};

	/// <summary>
	/// Fixed id/name pairs for the customer footer, which renders only Name, in list order.
	/// </summary>
	private readonly List<(string Id, string Name)> _customerFilter = new()
	{
		("10000", "Customer One"),
		("10001", "Customer Two"),
		("10010", "Customer Three"),
		("10011", "Customer Four"),
		("10012", "Customer Five"),
		("10013", "Customer Six"),
		("10020", "Customer Seven"),
		("10021", "Customer Eight"),
		("10022", "Customer Nine")
	};

	/// <summary>
	/// Route table handed to the PathResolver in the overview tab. Both an empty path and Projects
	/// with an optional extra segment show ProjectPages.Projects. The two explorer entries each
	/// call ExplorerData, so each route carries its own dictionary and tab instance.
	/// </summary>
	public readonly List<Route> Routes =
	[
		new()
		{
			// The empty path matches /projects itself, so the overview shows the project list by
			// default.
			Path = string.Empty,
			Component = typeof(ProjectPages.Projects)
		},
		new()
		{
			Path = PathUtils.CombinePath(nameof(ProjectPages.Projects), "{addPath?}"),
			Component = typeof(ProjectPages.Projects)
		},
		new()
		{
			Path = nameof(ProjectPages.ProjectExplorer),
			Component = typeof(ProjectPages.ProjectExplorer),
			Data = ExplorerData()
		},
		new()
		{
			Path = PathUtils.CombinePath(nameof(ProjectPages.ProjectExplorer), "{addPath?}"),
			Component = typeof(ProjectPages.ProjectExplorer),
			Data = ExplorerData()
		}
	];

	/// <summary>
	/// A routed explorer has no opened project, so it gets an empty project tab.
	/// </summary>
	private static Dictionary<string, object> ExplorerData() => new()
	{
		[nameof(ProjectPages.ProjectExplorer.Tab)] = new ProjectTab { Name = nameof(ProjectPages.ProjectExplorer), Type = EProjectTabType.Project, ProjectNodes = [] }
	};

	/// <summary>
	/// Starts with only the overview tab. Its Name is used as a localizer key when it renders,
	/// while other tabs carry names that are already final.
	/// </summary>
	private readonly List<CommonProjectTab> _tabs =
	[
		new ProjectTab
		{
			Name = nameof(ProjectPages.Projects),
			Type = EProjectTabType.Overview
		}
	];

	/// <summary>
	/// Handle for the ProjectService tab stream. Dispose needs it to stop receiving tabs once the
	/// component is gone.
	/// </summary>
	private Subscription<CommonProjectTab> _subscription;

	[Inject] private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

	[Inject] public ProjectService ProjectService { get; set; }

	/// <summary>
	/// Filled from the catch-all route with whatever follows /projects/ in the URL.
	/// </summary>
	[Parameter] public string SelectedPage { get; set; }

	/// <summary>
	/// Set through the component reference capture in RenderSearchHeader.
	/// </summary>
	private DxTextBox SearchTextBoxReference { get; set; }

	/// <summary>
	/// Search box text, kept in sync on every keystroke. A successful search clears it.
	/// </summary>
	private string SearchStringText { get; set; }

	protected override async Task OnInitializedAsync()
	{
		// Each tab ProjectService publishes is passed to TabUtils.OnNext with the shared list and
		// index. StateHasChanged is handed along so the strip re-renders after the change.
		_subscription = ProjectService.ProjectTabSubject.Subscribe(
			new Observer<CommonProjectTab>(
				tab => { TabUtils.OnNext(_tabs, tab, ref _activeTabIndex, StateHasChanged); }));

		await base.OnInitializedAsync();
	}

	public void Dispose()
	{
		// Null-conditional so Dispose does not throw if it runs before OnInitializedAsync has
		// subscribed.
		_subscription?.Unsubscribe();
	}

	private void HandleKeyDownSearch(KeyboardEventArgs e)
	{
		// Any key other than Enter is ignored, so typing only updates the text through
		// TextChanged.
		if (e.Key != "Enter")
		{
			return;
		}

		// Enter on an empty box does nothing, the same as the search button, which is disabled
		// while the text is empty.
		if (!string.IsNullOrEmpty(SearchStringText))
		{
			OnSearchProjectClick();
		}
	}

	public void OnSearchProjectClick()
	{
		// The factory reads SearchStringText when it is called, not when the lambda is made. The
		// tab title is the localized prefix followed by the quoted search term.
		TabUtils.OnNew(_tabs, ref _activeTabIndex, StateHasChanged,
			() => new SearchTab { Name = $"{Localizer["SearchResultFor"]} \"{SearchStringText}\"", Type = EProjectTabType.Search, SearchText = SearchStringText });
		// Clearing happens after OnNew returns, so the search box is empty again for the next
		// query.
		SearchStringText = "";
		UpdatePageTitle();
	}

	private void OnNew()
	{
		// The name adds today's long date to the localized prefix. Two tabs made on the same day
		// get the same name, and TabId is what tells them apart.
		TabUtils.OnNew(_tabs, ref _activeTabIndex, StateHasChanged,
			() => new ProjectTab { Name = $"{Localizer["AddProject"]} {DateTime.Now.ToLongDateString()}", Type = EProjectTabType.New });
		UpdatePageTitle();
	}

	private void UpdatePageTitle()
	{
		// Reads the tab that _activeTabIndex points at after TabUtils has changed the list.
		_pageTitle = _tabs[_activeTabIndex].Name;
		StateHasChanged();
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxTabs>(0);
		builder.AddComponentParameter(1, nameof(DxTabs.CssClass), "pdm-tabs");
		// With on-demand mode, a tab's content is rendered only when that tab is activated.
		builder.AddComponentParameter(2, nameof(DxTabs.RenderMode), TabsRenderMode.OnDemand);
		// The index is passed in and written back through ActiveTabIndexChanged. This keeps
		// _activeTabIndex matching the tab the user clicked, which UpdatePageTitle and TabUtils
		// depend on.
		builder.AddComponentParameter(3, nameof(DxTabs.ActiveTabIndex), _activeTabIndex);
		builder.AddComponentParameter(4, nameof(DxTabs.ActiveTabIndexChanged),
			EventCallback.Factory.Create<int>(this, index => _activeTabIndex = index));
		builder.AddAttribute(5, nameof(DxTabs.ChildContent), (RenderFragment)(tabsBuilder =>
		{
			// Tabs render in list order, so the order of _tabs is the order of the strip.
			foreach (CommonProjectTab tab in _tabs)
			{
				switch (tab.Type)
				{
					case EProjectTabType.Overview:
						RenderOverviewTab(tabsBuilder, tab);
						break;
					// Project tabs can be closed and show a ProjectExplorer bound to the tab
					// object itself.
					case EProjectTabType.Project:
						tabsBuilder.OpenComponent<TabPageLayout>(49);
						tabsBuilder.AddComponentParameter(50, nameof(TabPageLayout.Id), tab.TabId);
						tabsBuilder.AddComponentParameter(51, nameof(TabPageLayout.IsClosable), true);
						tabsBuilder.AddComponentParameter(52, nameof(TabPageLayout.Name), tab.Name);
						// Closing sends the tab's Guid to TabUtils.OnRemove, which also gets the
						// active index by reference.
						tabsBuilder.AddComponentParameter(53, nameof(TabPageLayout.OnRemoveTabPage),
							EventCallback.Factory.Create<Guid>(this,
								tabId => TabUtils.OnRemove(_tabs, tabId, ref _activeTabIndex, StateHasChanged)));
						tabsBuilder.AddAttribute(54, nameof(TabPageLayout.ChildContent), (RenderFragment)(contentBuilder =>
						{
							contentBuilder.OpenComponent<ProjectPages.ProjectExplorer>(55);
							contentBuilder.AddComponentParameter(56, nameof(ProjectPages.ProjectExplorer.Tab), tab);
							contentBuilder.CloseComponent();
						}));
						tabsBuilder.CloseComponent();
						break;
					// New-project tabs can be closed, but their content is a placeholder
					// component.
					case EProjectTabType.New:
						tabsBuilder.OpenComponent<TabPageLayout>(57);
						tabsBuilder.AddComponentParameter(58, nameof(TabPageLayout.Id), tab.TabId);
						tabsBuilder.AddComponentParameter(59, nameof(TabPageLayout.IsClosable), true);
						tabsBuilder.AddComponentParameter(60, nameof(TabPageLayout.Name), tab.Name);
						tabsBuilder.AddComponentParameter(61, nameof(TabPageLayout.OnRemoveTabPage),
							EventCallback.Factory.Create<Guid>(this,
								tabId => TabUtils.OnRemove(_tabs, tabId, ref _activeTabIndex, StateHasChanged)));
						tabsBuilder.AddAttribute(62, nameof(TabPageLayout.ChildContent), (RenderFragment)(contentBuilder =>
						{
							contentBuilder.OpenComponent<UnderConstruction>(63);
							contentBuilder.CloseComponent();
						}));
						tabsBuilder.CloseComponent();
						break;
					case EProjectTabType.Search:
						// A Search-typed tab that is not a SearchTab renders nothing, because the
						// SearchText it needs lives only on SearchTab.
						if (tab is SearchTab sTab)
						{
							tabsBuilder.OpenComponent<TabPageLayout>(64);
							tabsBuilder.AddComponentParameter(65, nameof(TabPageLayout.Id), sTab.TabId);
							tabsBuilder.AddComponentParameter(66, nameof(TabPageLayout.IsClosable), true);
							tabsBuilder.AddComponentParameter(67, nameof(TabPageLayout.Name), sTab.Name);
							tabsBuilder.AddComponentParameter(68, nameof(TabPageLayout.OnRemoveTabPage),
								EventCallback.Factory.Create<Guid>(this,
									tabId => TabUtils.OnRemove(_tabs, tabId, ref _activeTabIndex, StateHasChanged)));
							tabsBuilder.AddAttribute(69, nameof(TabPageLayout.ChildContent), (RenderFragment)(contentBuilder =>
							{
								contentBuilder.OpenComponent<ProjectPages.ProjectSearch>(70);
								contentBuilder.AddComponentParameter(71, nameof(ProjectPages.ProjectSearch.SearchTerm), sTab.SearchText);
								contentBuilder.CloseComponent();
							}));
							tabsBuilder.CloseComponent();
						}

						break;
					default:
						// Any tab type not handled above stops rendering of the whole strip.
						throw new ArgumentOutOfRangeException();
				}
			}

			// The add tab is rendered after every other tab, so it stays last. Its OnAddTab runs
			// OnNew.
			tabsBuilder.OpenComponent<TabPageLayout>(72);
			tabsBuilder.AddComponentParameter(73, nameof(TabPageLayout.IsAddTab), true);
			tabsBuilder.AddComponentParameter(74, nameof(TabPageLayout.OnAddTab), new Action(OnNew));
			tabsBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void RenderOverviewTab(RenderTreeBuilder builder, CommonProjectTab tab)
	{
		builder.OpenComponent<TabPageLayout>(6);
		builder.AddComponentParameter(7, nameof(TabPageLayout.IconClass), "ph-thin ph-address-book");
		builder.AddComponentParameter(8, nameof(TabPageLayout.Id), tab.TabId);
		// The overview's stored Name, for example "Projects", is a resource key that is translated
		// here on every render.
		builder.AddComponentParameter(9, nameof(TabPageLayout.Name), Localizer[tab.Name].Value);
		builder.AddAttribute(10, nameof(TabPageLayout.ChildContent), (RenderFragment)(pageBuilder =>
		{
			pageBuilder.OpenComponent<PageLayout>(11);
			pageBuilder.AddAttribute(12, nameof(PageLayout.SubNavigation), (RenderFragment)(navigationBuilder =>
			{
				navigationBuilder.OpenComponent<SubNavigationLayout>(13);
				navigationBuilder.AddComponentParameter(14, nameof(SubNavigationLayout.IsOverview), true);
				navigationBuilder.AddComponentParameter(15, nameof(SubNavigationLayout.Items),
					_overviewSubNavigationItems);
				navigationBuilder.AddAttribute(16, nameof(SubNavigationLayout.HeaderContent), (RenderFragment)RenderSearchHeader);
				navigationBuilder.AddAttribute(33, nameof(SubNavigationLayout.FooterContent), (RenderFragment)RenderCustomerFooter);
				navigationBuilder.CloseComponent();
			}));
			pageBuilder.AddAttribute(46, nameof(PageLayout.View), (RenderFragment)(viewBuilder =>
			{
				viewBuilder.OpenComponent<PathResolver>(47);
				viewBuilder.AddComponentParameter(48, nameof(PathResolver.Routes), Routes);
				// The prefix is taken off the URL before the path is matched against Routes.
				viewBuilder.AddComponentParameter(75, nameof(PathResolver.RoutePrefix), "/projects");
				viewBuilder.CloseComponent();
			}));
			pageBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void RenderSearchHeader(RenderTreeBuilder builder)
	{
		// Points at SearchStringText, so the DevExpress editor can tell which property it is bound
		// to.
		Expression<Func<string>> textExpression = () => SearchStringText;

		builder.OpenComponent<DxTextBox>(17);
		// OnInput raises TextChanged on every keystroke. Because of this, the button's Enabled
		// state and the Enter handler always see the current text.
		builder.AddComponentParameter(18, nameof(DxTextBox.BindValueMode), BindValueMode.OnInput);
		builder.AddComponentParameter(19, nameof(DxTextBox.CssClass), "pdm-search-field");
		builder.AddComponentParameter(20, nameof(DxTextBox.NullText), "Projekt/Kunden suchen");
		// Passed by name as a raw parameter, so the editor receives the key-down handler as an
		// extra attribute.
		builder.AddComponentParameter(21, "onkeydown",
			EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownSearch));
		builder.AddComponentParameter(22, nameof(DxTextBox.Text), SearchStringText);
		builder.AddComponentParameter(23, nameof(DxTextBox.TextChanged),
			EventCallback.Factory.Create<string>(this, value => SearchStringText = value));
		builder.AddComponentParameter(24, nameof(DxTextBox.TextExpression), textExpression);
		builder.AddAttribute(25, nameof(DxTextBox.Buttons), (RenderFragment)(buttonBuilder =>
		{
			buttonBuilder.OpenComponent<DxEditorButton>(26);
			buttonBuilder.AddComponentParameter(27, nameof(DxEditorButton.Click),
				EventCallback.Factory.Create<MouseEventArgs>(this, OnSearchProjectClick));
			buttonBuilder.AddComponentParameter(28, nameof(DxEditorButton.CssClass), "pdm-search-btn");
			// The button is disabled while the box is empty. Together with the Enter check, this
			// stops empty searches.
			buttonBuilder.AddComponentParameter(29, nameof(DxEditorButton.Enabled),
				!string.IsNullOrEmpty(SearchStringText));
			buttonBuilder.AddComponentParameter(30, nameof(DxEditorButton.IconCssClass),
				"ph-thin ph-magnifying-glass");
			buttonBuilder.AddComponentParameter(31, nameof(DxEditorButton.Tooltip), "Search Projects");
			buttonBuilder.CloseComponent();
		}));
		// The reference capture comes after all parameters and the Buttons fragment and before
		// CloseComponent, because Blazor requires attributes to come first.
		builder.AddComponentReferenceCapture(32, component => { SearchTextBoxReference = (DxTextBox)component; });
		builder.CloseComponent();
	}

	private void RenderCustomerFooter(RenderTreeBuilder builder)
	{
		builder.OpenElement(34, "div");
		builder.AddAttribute(35, "class", "pdm-project-customers");

		builder.OpenElement(36, "p");
		builder.AddAttribute(37, "class", "pdm-project-customer-title");
		builder.AddContent(38, Localizer["Customers"].Value);
		builder.CloseElement();

		// Adds literal whitespace markup between the title and the list. It has no effect beyond
		// whitespace text.
		builder.AddMarkupContent(39, "\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t");

		builder.OpenElement(40, "div");
		builder.AddAttribute(41, "class", "pdm-project-customer-list");
		// Each customer becomes one list item with the same placeholder logo and its Name.
		foreach ((string Id, string Name) customer in _customerFilter)
		{
			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "pdm-project-customer-list-item");
			builder.AddMarkupContent(44,
				"<img class=\"pdm-project-customer-list-item-logo\" src=\"assets/images/placeholder.png\">\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
			builder.AddContent(45, customer.Name);
			builder.CloseElement();
		}

		builder.CloseElement();
		builder.CloseElement();
	}
}
