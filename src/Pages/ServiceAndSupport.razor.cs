/*
 * Serves the authorized support area at /support and every sub-path beneath it, handing the rest
 * of the URL to a PathResolver placed in PageLayout's View slot. The page holds no navigation
 * logic of its own. It declares a fixed table of Route entries, each pairing a sub-path template
 * with a component type and a resource key for its title. On every render it passes that table,
 * with the prefix "/support", to the resolver. Deletion pages share one component between the
 * plain form and the /cancel form of their path.
 */
using DorlaBex.Dalrevo;
using DorlaBex.Pages.ServicePages;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace DorlaBex.Pages;

/// <summary>
/// The attribute sits on this single routed component, so it covers every support sub-page, since
/// they are all rendered inside it.
/// </summary>
[Authorize]
[Route("/support/{*selectedPage}")]
public class ServiceAndSupport : ComponentBase
{
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; } = default!;

    /// <summary>
    /// Receives the catch-all segment from the route template, for example "issues/create" for
    /// /support/issues/create. When nothing follows /support, the catch-all supplies no value.
    /// </summary>
    [Parameter]
    public string SelectedPage { get; set; }

    /// <summary>
    /// Paths are relative to the page's RoutePrefix. Titles hold resource key names, not display text, so a
    /// renamed key in Resource breaks the title at compile time.
    /// </summary>
    private readonly List<Route> _routes = new()
    {
        new()
        {
            // "" is the hub shown when no sub-path follows.
            Path = "",
            Component = typeof(ServicePages.Overview),
            Title = nameof(Resource.main_page_vtitle_support)
        },
        new()
        {
            Path = "issues",
            Component = typeof(Issues),
            Title = nameof(Resource.macro_issues)
        },

        new()
        {
            Path = "issues/{id:int}",
            Component = typeof(IssueDetails),
            Title = nameof(Resource.macro_issues)
        },

        new()
        {
            Path = "issues/create",
            Component = typeof(CreateIssue),
            Title = nameof(Resource.issue_create_page_title)
        },

        new()
        {
            Path = "issues/organization/delete/{id:int}",
            Component = typeof(OrganizationIssueDelete),
            Title = nameof(Resource.issue_delete_company_title)
        },

        new()
        {
            Path = "issues/organization/delete/{id:int}/cancel",
            Component = typeof(OrganizationIssueDelete),
            Title = nameof(Resource.issue_delete_company_title)
        },

        new()
        {
            Path = "issues/person/delete/{id:int}",
            Component = typeof(PersonIssueDelete),
            Title = nameof(Resource.issue_delete_tester_title)
        },

        new()
        {
            Path = "issues/person/delete/{id:int}/cancel",
            Component = typeof(PersonIssueDelete),
            Title = nameof(Resource.issue_delete_tester_title)
        },

        new()
        {
            Path = "services-and-prices",
            Component = typeof(ServicesAndPrices),
            Title = nameof(Resource.macro_services_and_prices)
        },

        new()
        {
            Path = "services-and-prices/create",
            Component = typeof(ServiceCreate),
            Title = nameof(Resource.service_create_page_title)
        },

        new()
        {
            Path = "services-and-prices/delete/{id:int}",
            Component = typeof(ServiceDelete),
            Title = nameof(Resource.service_delete_page_title)
        },

        new()
        {
            Path = "services-and-prices/delete/{id:int}/cancel",
            Component = typeof(ServiceDelete),
            Title = nameof(Resource.service_delete_page_title)
        },

        new()
        {
            Path = "services-and-prices/companies/{id:int}",
            Component = typeof(PriceListsAdmin),
            Title = nameof(Resource.service_and_price_admin)
        },

        new()
        {
            Path = "services-and-prices/persons/{id:int}",
            Component = typeof(PriceListsUser),
            Title = nameof(Resource.service_and_price_admin)
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence numbers 0 to 4 are literal constants so that Blazor's diffing can match frames
        // between renders, and they must stay unique within this method.
        __builder.OpenComponent<PageLayout>(0);
        // The route table goes to PageLayout as its View fragment. The delegate runs each time the
        // layout renders that fragment, and it reads the current _routes list.
        __builder.AddAttribute(1, "View", (RenderFragment)delegate (RenderTreeBuilder __builder2)
        {
            __builder2.OpenComponent<PathResolver>(2);
            __builder2.AddComponentParameter(3, "Routes", _routes);
            // This must match the "/support" in the Route attribute, because every Path in _routes
            // is written relative to it. For example, "issues/organization/delete/7" stands for
            // /support/issues/organization/delete/7.
            __builder2.AddComponentParameter(4, "RoutePrefix", "/support");
            __builder2.CloseComponent();
        });
        __builder.CloseComponent();
    }
}
