/*
 * Renders the account section as an authorized, routable page, using the same PageLayout
 * composition as the absence page. Its SubNavigation slot holds a SubNavigationLayout fed three
 * icon-bearing items. Its View slot holds a PathResolver given three routes under "/account".
 * There is no initialization logic, so an empty catch-all segment triggers no navigation.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components.Router;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;

namespace DorlaBex.Pages;

[Authorize]
[Route("/account/{*selectedPage}")]
public class Account : ComponentBase
{
    /// <summary>
    /// Each Path is relative to "/account", and each Title is an identifier-like key repeated on
    /// the matching sub-navigation item.
    /// </summary>
    private readonly List<Route> _routes =
    [
        new() { Path = "my-projects", Title = "MyProjects", Component = typeof(AccountPages.MyProjects) },
        new() { Path = "personal-data", Title = "PersonalData", Component = typeof(AccountPages.PersonalData) },
        new() { Path = "personal-settings", Title = "PersonalSettings", Component = typeof(AccountPages.PersonalSettings) },
    ];

    /// <summary>
    /// Each Id and Route is "account/" plus a Path from _routes, while IconClass holds the CSS
    /// classes for the entry's icon.
    /// </summary>
    private readonly List<SubNavigationItem> _subNavigationItems =
    [
        new() { Id = "account/my-projects", Title = "MyProjects", IconClass = "ph-thin ph-folders", Route = "account/my-projects" },
        new() { Id = "account/personal-data", Title = "PersonalData", IconClass = "ph-thin ph-user", Route = "account/personal-data" },
        new() { Id = "account/personal-settings", Title = "PersonalSettings", IconClass = "ph-thin ph-gear", Route = "account/personal-settings" },
    ];

    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; }

    /// <summary>
    /// Blazor matches route parameters to properties case-insensitively, so the "{*selectedPage}"
    /// segment binds here despite the different casing.
    /// </summary>
    [Parameter]
    public string SelectedPage { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageLayout>(0);
        // Both slot lambdas run only when PageLayout renders them, and they write into the builder
        // it supplies rather than the outer one.
        builder.AddAttribute(1, "SubNavigation", (RenderFragment)(navigationBuilder =>
        {
            navigationBuilder.OpenComponent<SubNavigationLayout>(2);
            navigationBuilder.AddComponentParameter(3, "Items", _subNavigationItems);
            navigationBuilder.AddComponentParameter(4, "Style", "--offset-y: 0px;");
            navigationBuilder.CloseComponent();
        }));
        // Sequence numbers 6 to 8 continue the outer numbering and, like 0 to 5, must stay
        // constant for frame diffing.
        builder.AddAttribute(5, "View", (RenderFragment)(viewBuilder =>
        {
            viewBuilder.OpenComponent<PathResolver>(6);
            viewBuilder.AddComponentParameter(7, "Routes", _routes);
            viewBuilder.AddComponentParameter(8, "RoutePrefix", "/account");
            viewBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
