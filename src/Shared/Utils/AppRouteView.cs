/*
 * Renders the routed page only when access is allowed: a page type carrying [Authorize] needs a
 * non-null AccountService.User, otherwise rendering stops and the user is sent to the login page
 * with the current location as returnUrl.
 */
using DorlaBex.Shared.Interfaces;
using System.Net;
using System.Reflection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorlaBex.Shared.Utils;

public class AppRouteView : RouteView
{
    [Inject] public NavigationManager NavigationManager { get; set; } = default!;
    [Inject] public IAccountService AccountService { get; set; } = default!;

    protected override void Render(RenderTreeBuilder builder)
    {
        if (Attribute.GetCustomAttribute(RouteData.PageType, typeof(AuthorizeAttribute)) is not null)
        {
            if (AccountService.User == null)
            {
                // Only path and query are kept and URL-encoded, so "/mail?id=5" travels as
                // "%2Fmail%3Fid%3D5".
                var returnUrl = WebUtility.UrlEncode(new Uri(NavigationManager.Uri).PathAndQuery);
                NavigationManager.NavigateTo($"login?returnUrl={returnUrl}");
                return;
            }
        }
        base.Render(builder);
    }
}
