/*
 * Requires an authorized user for this component. It records the full current URL once at
 * initialization and reports whether the account service currently holds a user.
 */
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Graph.Models;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Shared.Components;

[Authorize]
public partial class UnderConstruction
{
    [Inject] public IAccountService AccountService { get; set; }

    [Inject] public HttpClient Http { get; set; }

    private string MyCurrentUrl;
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void OnInitialized()
    {
        MyCurrentUrl = NavigationManager.Uri;
    }
    
    /// <summary>
    /// This is evaluated on each access, so it follows later changes to AccountService.User.
    /// </summary>
    public bool LoggedIn => AccountService.User != null;
}
