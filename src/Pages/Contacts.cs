/*
 * Hosts the contacts area as a DxTabs strip with three kinds of tab: a fixed overview tab,
 * closable tabs pushed by ContactService's tab subject, and new-contact tabs opened from a
 * trailing add tab. The overview tab holds a PageLayout. Its sub-navigation carries a search box
 * and a link list, and its view resolves the current path against _routes to one of the contact
 * sub-pages. The tab list and the active index are shared with TabUtils, which is also handed
 * StateHasChanged so it can request a re-render. The subscription opened in OnInitializedAsync is
 * released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Pages.ContactPages;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using DorlaBex.Shared.Views.Contact;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Pages;

[Authorize]
[Route("/contacts/{*selectedPage}")]
public class Contacts : ComponentBase, IDisposable
{
	/// <summary>
	/// Kept so Dispose can unsubscribe; it stays null until OnInitializedAsync runs.
	/// </summary>
	private Subscription<ContactTab> _subscription;
    [Inject] public ContactService ContactService { get; set; }
    
    [Parameter] public string SelectedPage { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    
    /// <summary>
    /// Starts as "" so the string.IsNullOrEmpty checks treat a fresh page as having no search text.
    /// </summary>
    private string SearchStringText { get; set; } = "";
    private DxTextBox? SearchTextBoxReference { get; set; }
    
    /// <summary>
    /// Position in _tabs of the selected tab, where 0 is the overview entry; DxTabs changes it
    /// through ActiveTabIndexChanged and TabUtils changes it by reference.
    /// </summary>
    private int _activeTabIndex = 0;
    /// <summary>
    /// The name "Overview" is a resource key: RenderTabs localizes the name for this tab type only.
    /// </summary>
    private readonly List<ContactTab> _tabs = [new ContactTab { Name = "Overview", Type = EContactTabType.Overview }];
    
    /// <summary>
    /// The first entry points at the bare contacts route with the id "pdm-overview", and the others
    /// at sub-paths that match the entries in _routes.
    /// </summary>
    private readonly List<SubNavigationItem> _subNavigationItems =
	[
		new (PageRoutes.Contacts, "pdm-overview", "Overview", "Contacts", [LayoutType.Sidebar, LayoutType.BottomNavigation], "/img/ph_map-pin.svg"),
		new (PageRoutes.Contacts + "/all-contacts", PageRoutes.Contacts + "/all-contacts", "AllContacts", "Contacts", [LayoutType.Sidebar, LayoutType.BottomNavigation], ""),
		new (PageRoutes.Contacts + "/customer-overview", PageRoutes.Contacts + "/customer-overview", "CustomerOverview", "Contacts", [LayoutType.Sidebar, LayoutType.BottomNavigation], ""),
		new (PageRoutes.Contacts + "/favourites", PageRoutes.Contacts + "/favourites", "Favourites", "Contacts", [LayoutType.Sidebar, LayoutType.BottomNavigation], ""),
		new (PageRoutes.Contacts + "/last-searched", PageRoutes.Contacts + "/last-searched", "LastSearched", "Contacts", [LayoutType.Sidebar, LayoutType.BottomNavigation], ""),
	];
	
    /// <summary>
    /// Full paths, with no RoutePrefix given to PathResolver; the bare contacts route goes to Home
    /// and each sub-path to its own page component.
    /// </summary>
    private readonly List<Route> _routes =
    [
	    new (PageRoutes.Contacts, typeof(Home)),
	    new (PageRoutes.Contacts + "/all-contacts", typeof(AllContacts)),
	    new (PageRoutes.Contacts + "/customer-overview", typeof(CustomerOverview)),
	    new (PageRoutes.Contacts + "/favourites", typeof(Favourites)),
	    new (PageRoutes.Contacts + "/last-searched", typeof(LastSearched)),
    ];
    /// <summary>
    /// Subscribes before the first render; each emitted tab goes to TabUtils.OnNext together with
    /// the list, the active index by reference and StateHasChanged.
    /// </summary>
    protected override async Task OnInitializedAsync()
	{
		
		// The overview tab is the first entry from the start; the other tabs arrive through the
		// service subject.
		_subscription = ContactService.ContactTabSubject.Subscribe(new Observer<ContactTab>(
	        tab => TabUtils.OnNext(_tabs, tab, ref _activeTabIndex, StateHasChanged)
        ));
		
		await base.OnInitializedAsync();
	}
    
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
	    await base.OnAfterRenderAsync(firstRender);
    }
    
    public void Dispose()
    {
	    // The null-conditional covers a disposal that happens before OnInitializedAsync assigned
	    // the subscription; unsubscribing stops tab callbacks into a removed component.
	    _subscription?.Unsubscribe();
    }

    /// <summary>
    /// Bound to the trailing add tab; the factory builds a ContactTab of type New named
    /// "NewContact", which RenderTabs shows with the NewContact component.
    /// </summary>
    private void OnNew()
	{
		TabUtils.OnNew(_tabs, ref _activeTabIndex, StateHasChanged, () => new ContactTab {Name = "NewContact", Type = EContactTabType.New});
	}
	
	/// <summary>
	/// Runs on every key press in the search box, but only Enter with non-empty text starts a
	/// search. Because the box binds on input, SearchStringText already holds the typed text when
	/// Enter arrives.
	/// </summary>
	private async Task HandleKeyDownSearch(KeyboardEventArgs e)
	{
		if (e.Key == "Enter")
		{
			if (!string.IsNullOrEmpty(SearchStringText))
			{
				await OnSearchContactClick();
			}
		} 
	}
	
	public async Task OnSearchContactClick() { }

	/// <summary>
	/// Sequence numbers are 0–5 here and 6–60 across the render helpers; Blazor's diff uses them to
	/// match entries between renders, so each call site keeps its own constant.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DxTabs>(0);
		builder.AddAttribute(1, "CssClass", "pdm-tabs");
		builder.AddAttribute(2, "RenderMode", TabsRenderMode.OnDemand);
		builder.AddAttribute(3, "ActiveTabIndex", _activeTabIndex);
		// Writing the chosen index back into the field keeps the next render from passing a stale
		// index to DxTabs.
		builder.AddAttribute(4, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, index => { _activeTabIndex = index; }));
		builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderTabs);
		builder.CloseComponent();
	}

	/// <summary>
	/// Renders one TabPageLayout per list entry in list order and appends the add tab last, so an
	/// entry's place in _tabs is its place in the strip.
	/// </summary>
	private void RenderTabs(RenderTreeBuilder builder)
	{
		foreach (var tab in _tabs)
		{
			switch (tab.Type)
			{
				case EContactTabType.Overview:
					builder.OpenComponent<TabPageLayout>(6);
					builder.AddAttribute(7, "IconClass", "ph-thin ph-address-book");
					builder.AddAttribute(8, "Id", tab.TabId);
					// Only the overview name goes through Localizer; the other tab types display
					// tab.Name as given.
					builder.AddAttribute(9, "Name", Localizer[tab.Name].Value);
					builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderOverview);
					builder.CloseComponent();
					break;
				case EContactTabType.Person:
					builder.OpenComponent<TabPageLayout>(38);
					builder.AddAttribute(39, "Id", tab.TabId);
					builder.AddAttribute(40, "IsClosable", true);
					builder.AddAttribute(41, "Name", tab.Name);
					// Person, Company and New tabs are closable and each gets a remove callback
					// from CreateRemoveTabCallback.
					builder.AddAttribute(42, "OnRemoveTabPage", CreateRemoveTabCallback());
					builder.AddAttribute(43, "ChildContent", (RenderFragment)(content =>
					{
						content.OpenComponent<ContactPerson>(44);
						// Hands the ContactTab instance itself to ContactPerson.
						content.AddAttribute(45, "Tab", tab);
						content.CloseComponent();
					}));
					builder.CloseComponent();
					break;
				case EContactTabType.Company:
					builder.OpenComponent<TabPageLayout>(46);
					builder.AddAttribute(47, "Id", tab.TabId);
					builder.AddAttribute(48, "IsClosable", true);
					builder.AddAttribute(49, "Name", tab.Name);
					builder.AddAttribute(50, "OnRemoveTabPage", CreateRemoveTabCallback());
					builder.AddAttribute(51, "ChildContent", (RenderFragment)(content =>
					{
						content.AddMarkupContent(52, "ChildContent");
					}));
					builder.CloseComponent();
					break;
				case EContactTabType.New:
					builder.OpenComponent<TabPageLayout>(53);
					builder.AddAttribute(54, "Id", tab.TabId);
					builder.AddAttribute(55, "IsClosable", true);
					builder.AddAttribute(56, "Name", tab.Name);
					builder.AddAttribute(57, "OnRemoveTabPage", CreateRemoveTabCallback());
					builder.AddAttribute(58, "ChildContent", (RenderFragment)(content =>
					{
						content.OpenComponent<NewContact>(59);
						content.CloseComponent();
					}));
					builder.CloseComponent();
					break;
				default:
					// An enum value without a case here throws during rendering, so a new
					// EContactTabType needs its own branch.
					throw new ArgumentOutOfRangeException();
			}
		}

		builder.OpenComponent<TabPageLayout>(60);
		builder.AddAttribute(61, "IsAddTab", true);
		builder.AddAttribute(62, "OnAddTab", (Action)OnNew);
		builder.CloseComponent();
	}

	/// <summary>
	/// Builds a fresh callback for each closable tab; the Guid that TabPageLayout reports is
	/// passed, with _tabs and the index by reference, to TabUtils.OnRemove.
	/// </summary>
	private EventCallback<Guid> CreateRemoveTabCallback()
	{
		return EventCallback.Factory.Create<Guid>(this, tabId => { TabUtils.OnRemove(_tabs, tabId, ref _activeTabIndex, StateHasChanged); });
	}

	/// <summary>
	/// The overview tab's body pairs a sub-navigation column, flagged IsOverview and headed by the
	/// search box, with a view area where PathResolver chooses the sub-page from _routes.
	/// </summary>
	private void RenderOverview(RenderTreeBuilder builder)
	{
		builder.OpenComponent<PageLayout>(11);
		builder.AddAttribute(12, "SubNavigation", (RenderFragment)(navigation =>
		{
			navigation.OpenComponent<SubNavigationLayout>(13);
			navigation.AddAttribute(14, "IsOverview", true);
			navigation.AddAttribute(15, "Items", _subNavigationItems);
			navigation.AddAttribute(16, "HeaderContent", (RenderFragment)RenderSearchHeader);
			navigation.CloseComponent();
		}));
		builder.AddAttribute(35, "View", (RenderFragment)(view =>
		{
			view.OpenComponent<PathResolver>(36);
			view.AddAttribute(37, "Routes", _routes);
			view.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void RenderSearchHeader(RenderTreeBuilder builder)
	{
		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "pt-4");
		builder.OpenComponent<DxTextBox>(19);
		// With OnInput, TextChanged fires on each keystroke rather than on losing focus; Text,
		// TextChanged and TextExpression together bind the box two ways to SearchStringText.
		builder.AddAttribute(20, "BindValueMode", BindValueMode.OnInput);
		builder.AddAttribute(21, "CssClass", "pdm-search-field");
		builder.AddAttribute(22, "NullText", "Kontakte suchen");
		builder.AddAttribute(23, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownSearch));
		builder.AddAttribute(24, "Text", SearchStringText);
		builder.AddAttribute(25, "TextChanged", EventCallback.Factory.Create<string>(this, value => { SearchStringText = value; }));
		builder.AddAttribute(26, "TextExpression", (Expression<Func<string>>)(() => SearchStringText));
		builder.AddAttribute(27, "Buttons", (RenderFragment)(buttons =>
		{
			buttons.OpenComponent<DxEditorButton>(28);
			buttons.AddAttribute(29, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnSearchContactClick));
			buttons.AddAttribute(30, "CssClass", "pdm-search-btn");
			// The button stays disabled while the text is null or empty, the same condition
			// HandleKeyDownSearch checks for Enter.
			buttons.AddAttribute(31, "Enabled", !string.IsNullOrEmpty(SearchStringText));
			buttons.AddAttribute(32, "IconCssClass", "ph-thin ph-magnifying-glass");
			buttons.AddAttribute(33, "Tooltip", "Search Projects");
			buttons.CloseComponent();
		}));
		// Stores the rendered DxTextBox instance, which is only set once that render has
		// completed.
		builder.AddComponentReferenceCapture(34, reference => { SearchTextBoxReference = (DxTextBox)reference; });
		builder.CloseComponent();
		builder.CloseElement();
	}
}
