/*
 * Hosts the finance area as a DxTabs strip with a fixed "Finance" overview tab, record tabs
 * delivered by FinanceService's tab subject, and new tabs from a trailing add tab. The overview
 * tab holds a PageLayout whose sub-navigation lists the finance sections and whose view resolves
 * paths under "/finance" through _routes. The tab list and the active index are shared with
 * TabUtils, which also receives StateHasChanged. The subscription opened in OnInitializedAsync is
 * released in Dispose. Every record tab shows the UnderConstruction component as its body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Blazor;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Utils;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Pages;

[Authorize]
[Route("/finance/{*selectedPage}")]
public class Finance : ComponentBase, IDisposable
{
    [Inject] private FinanceService FinanceService { get; set; }
    
    [Parameter] public string SelectedPage { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    
    /// <summary>
    /// Position in _tabs of the selected tab, where 0 is the overview; it is updated by DxTabs and
    /// by TabUtils through ref.
    /// </summary>
    private int _activeTabIndex = 0;
    /// <summary>
    /// The overview name "Finance" is displayed as written, because RenderTabs does not pass it
    /// through Localizer.
    /// </summary>
    private readonly List<FinanceTab> _tabs =
    [
	    new FinanceTab { Name = "Finance", Type = EFinanceTabType.Overview },
    ];
    
    /// <summary>
    /// The first item targets the bare finance route with the id "pdm-overview"; the others use
    /// relative "finance/..." paths.
    /// </summary>
    private readonly List<SubNavigationItem> _subNavigationItems =
    [
		new (PageRoutes.Finance, "pdm-overview", "Overview", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/offers", "finance/offers", "Offers", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/invoices", "finance/invoices", "Invoices", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/fee-determination", "finance/fee-determination", "FeeDetermination", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/costs", "finance/costs", "Costs", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/sales", "finance/sales", "Sales", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/vat", "finance/vat", "VAT", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
		new ("finance/vat-summary", "finance/vat-summary", "VAT summary", "Finance", [LayoutType.Sidebar], "/img/ph_invoice.svg"),
    ];
    /// <summary>
    /// Paths are relative, and PathResolver receives the RoutePrefix "/finance" alongside them; the
    /// entry with path "" maps to FinancePages.Overview.
    /// </summary>
    private readonly List<Route> _routes =
    [
	    new ("", typeof(FinancePages.Overview)),
	    new ("offers", typeof(FinancePages.Offers)),
	    new ("invoices", typeof(FinancePages.Invoices)),
	    new ("fee-determination", typeof(FinancePages.FeeDetermination)),
	    new ("costs", typeof(FinancePages.Costs)),
	    new ("sales", typeof(FinancePages.Sales)),
	    new ("vat-summary", typeof(FinancePages.VATSummary)),
    ];
	
    private string _activeId;
    
    /// <summary>
    /// Kept so Dispose can unsubscribe; it stays null until initialization.
    /// </summary>
    private Subscription<FinanceTab> _subscription;
    
    /// <summary>
    /// Example: an emitted Invoices tab carries the same Id as an Invoices tab already in _tabs.
    /// Find returns the existing instance, and that instance goes to TabUtils.OnNext. The t.Id !=
    /// null test stops tabs without an Id, such as the overview, from ever matching.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
	    Console.WriteLine("Finance.razor.OnInitializedAsync");
	    // The overview tab is there from the start; record tabs come from the finance service, and a
	    // record already open (same Type and Id) selects its tab instead of opening a second one.
	    _subscription = FinanceService.FinanceTabSubject.Subscribe(new Observer<FinanceTab>(
		    tab => TabUtils.OnNext(_tabs, _tabs.Find(t => t.Id != null && t.Id == tab.Id && t.Type == tab.Type) ?? tab, ref _activeTabIndex, StateHasChanged)
	    ));

	    await base.OnInitializedAsync();
    }
    
    public void Dispose()
    {
	    // The null-conditional covers a disposal that happens before OnInitializedAsync assigned
	    // the subscription.
	    _subscription?.Unsubscribe();
    }

    private void OnNew()
    {
	    // The add tab below calls OnNew.
	    TabUtils.OnNew(_tabs, ref _activeTabIndex, StateHasChanged, () => new FinanceTab {Name = "NewFinance", Type = EFinanceTabType.New});
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
	    builder.OpenComponent<DxTabs>(0);
	    builder.AddAttribute(1, "CssClass", "pdm-tabs");
	    builder.AddAttribute(2, "RenderMode", TabsRenderMode.OnDemand);
	    builder.AddAttribute(3, "ActiveTabIndex", _activeTabIndex);
	    // Writing the user's choice back means the next render passes the same index to DxTabs.
	    builder.AddAttribute(4, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, index => { _activeTabIndex = index; }));
	    builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderTabs);
	    builder.CloseComponent();
    }

    /// <summary>
    /// Emits the overview first, then the record tabs in list order, and the add tab after all of
    /// them.
    /// </summary>
    private void RenderTabs(RenderTreeBuilder builder)
    {
	    foreach (var tab in _tabs)
	    {
		    switch (tab.Type)
		    {
			    case EFinanceTabType.Overview:
				    builder.OpenComponent<TabPageLayout>(6);
				    builder.AddAttribute(7, "IconClass", "ph-thin ph-currency-eur");
				    builder.AddAttribute(8, "Id", tab.TabId);
				    builder.AddAttribute(9, "Name", tab.Name);
				    builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderOverview);
				    builder.CloseComponent();
				    break;
			    // Every record tab gets a header, so the list index of a tab is its tab index.
			    case EFinanceTabType.ExtraCosts:
			    case EFinanceTabType.Invoices:
			    case EFinanceTabType.FeeDetermination:
			    case EFinanceTabType.Sales:
			    case EFinanceTabType.New:
			    case EFinanceTabType.Offer:
				    builder.OpenComponent<TabPageLayout>(18);
				    builder.AddAttribute(19, "Id", tab.TabId);
				    builder.AddAttribute(20, "IsClosable", true);
				    builder.AddAttribute(21, "Name", tab.Name);
				    // Each closable tab gets its own callback; the Guid that TabPageLayout reports
				    // goes to TabUtils.OnRemove with _tabs and the index by reference.
				    builder.AddAttribute(22, "OnRemoveTabPage", EventCallback.Factory.Create<Guid>(this, tabId => { TabUtils.OnRemove(_tabs, tabId, ref _activeTabIndex, StateHasChanged); }));
				    builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
				    {
					    content.OpenComponent<UnderConstruction>(24);
					    content.CloseComponent();
				    }));
				    builder.CloseComponent();
				    break;
			    default:
				    // A tab type with no case here throws while rendering, so a new
				    // EFinanceTabType needs a branch.
				    throw new ArgumentOutOfRangeException();
		    }
	    }

	    // The add tab carries no Id or name; OnAddTab invokes OnNew.
	    builder.OpenComponent<TabPageLayout>(25);
	    builder.AddAttribute(26, "IsAddTab", true);
	    builder.AddAttribute(28, "OnAddTab", (Action)OnNew);
	    builder.CloseComponent();
    }

    /// <summary>
    /// The overview body pairs the section list with a view where PathResolver matches _routes
    /// under the "/finance" prefix.
    /// </summary>
    private void RenderOverview(RenderTreeBuilder builder)
    {
	    builder.OpenComponent<PageLayout>(11);
	    builder.AddAttribute(12, "SubNavigation", (RenderFragment)(navigation =>
	    {
		    navigation.OpenComponent<SubNavigationLayout>(13);
		    navigation.AddAttribute(14, "Items", _subNavigationItems);
		    navigation.CloseComponent();
	    }));
	    builder.AddAttribute(15, "View", (RenderFragment)(view =>
	    {
		    view.OpenComponent<PathResolver>(16);
		    view.AddAttribute(17, "Routes", _routes);
		    view.AddAttribute(27, "RoutePrefix", "/finance");
		    view.CloseComponent();
	    }));
	    builder.CloseComponent();
    }
}
