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
    private readonly List<Route> _routes;

    private readonly List<SubNavigationItem> _subNavigationItems;

    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; }

    [Parameter]
    public string SelectedPage { get; set; }

    /// <summary>
    /// Same frame as Absence, but with no default page, so a bare "/account" leaves the view to
    /// PathResolver.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageLayout>(0);
        builder.AddAttribute(1, "SubNavigation", (RenderFragment)(navigationBuilder =>
        {
            navigationBuilder.OpenComponent<SubNavigationLayout>(2);
            // _subNavigationItems and _routes are readonly and never assigned in the code shown,
            // so both parameters pass null unless set elsewhere.
            navigationBuilder.AddComponentParameter(3, "Items", (IEnumerable<SubNavigationItem>)_subNavigationItems);
            // Unlike Absence, this style string ends with a semicolon; both set the offset to
            // zero.
            navigationBuilder.AddComponentParameter(4, "Style", "--offset-y: 0px;");
            navigationBuilder.CloseComponent();
        }));
        builder.AddAttribute(5, "View", (RenderFragment)(viewBuilder =>
        {
            viewBuilder.OpenComponent<PathResolver>(6);
            viewBuilder.AddComponentParameter(7, "Routes", _routes);
            viewBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
