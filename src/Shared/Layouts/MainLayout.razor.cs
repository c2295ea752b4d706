/*
 * Top-level layout that chooses between the full shell (navigation, content, global search,
 * drawer) and a bare full-size content area. The choice depends on whether the account service has
 * a user and whether the current path is a login page. On start and after each navigation it
 * re-checks the login state and, once logged in, publishes its fixed main and footer menu lists
 * into NavigationService. Flags record whether the menus were already published, and a login page
 * visit forces them to be published again on the next ordinary page. The LocationChanged
 * subscription made at init is removed in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Notification;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Layouts
{
    public class MainLayout : LayoutComponentBase, IDisposable
    {
        [Inject] public NavigationService NavigationService { get; set; }= null!;
        [Inject] public IAccountService AccountService { get; set; } = null!;
        [Inject] private NavigationManager NavigationManager { get; set; }= null!;
        [Inject] public IAlertService AlertService { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;
        
        /// <summary>
        /// Route-keyed main menu entries; this list instance is what SetNavigation hands to
        /// NavigationService.NavigationItems.
        /// </summary>
        private readonly List<NavigationItem> _navigationItems =
        [
            new() { Title = "Home", IconClass = "ph-thin ph-house", Route = "/" },
            new() { Title = "KI Search", IconClass = "ph-thin ph-sparkle", Route = "/intergator" },
            new() { Title = "Projects", IconClass = "ph-thin ph-folders", Route = "/projects" },
            new() { Title = "Contacts", IconClass = "ph-thin ph-address-book", Route = "/contacts" },
            new() { Title = "Finance", IconClass = "ph-thin ph-currency-eur", Route = "/finance" },
            new() { Title = "E-Mails", IconClass = "ph-thin ph-envelope", Route = "/mail" },
            new() { Title = "Calendar", IconClass = "ph-thin ph-calendar-dots", Route = "/calendar" },
            new() { Title = "Tasks", IconClass = "ph-thin ph-check-square", Route = "/tasks" },
            new() { Title = "Absence management", IconClass = "ph-thin ph-clock-countdown", Route = "/absence" },
            new() { Title = "HR Section", IconClass = "ph-thin ph-user", Route = "/hr" },
        ];
        private readonly List<NavigationItem> _footerNavigationItems =
        [
            new() { Title = "Updates", IconClass = "ph-thin ph-megaphone", Route = "/updates" },
            new() { Title = "Service&Support", IconClass = "ph-thin ph-lifebuoy", Route = "/support" },
            new() { Title = "Account", IconClass = "ph-thin ph-user-circle", Route = "/account" },
            new() { Title = "Settings", IconClass = "ph-thin ph-gear", Route = "/config" },
            new() { Title = "Info", IconClass = "ph-thin ph-info", Route = "/info" },
            new() { Title = "Help", IconClass = "ph-thin ph-question", Route = "/help" },
        ];
        /// <summary>
        /// Set after navigating to a path beginning with "login"; together with _isLoggedIn it
        /// picks the bare layout.
        /// </summary>
        private bool _isLoginPage;
        private bool _isLoggedIn;
        /// <summary>
        /// Guards SetNavigation so the menu lists are published once per logged-in stretch; cleared
        /// on a login page visit and in Dispose.
        /// </summary>
        private bool _navigationSet;
        /// <summary>
        /// Remembers that a login page was visited, so the next non-login navigation clears
        /// _navigationSet once and lets the menus be republished.
        /// </summary>
        private bool _locationChanged;

        protected override void OnInitialized()
        {
            // SetNavigation runs before CheckLoginStatus here, but its check lives inside the
            // callback handed to TimerUtils.SetTimeout and reads _isLoggedIn when that callback
            // runs, not at this call.
            SetNavigation();
            NavigationManager.LocationChanged += OnLocationChanged;
            CheckLoginStatus();
            StateHasChanged();
            base.OnInitialized();
        }

        public void Dispose()
        {
            NavigationManager.LocationChanged -= OnLocationChanged;
            _navigationSet = false;
        }

        private void CheckLoginStatus(bool loggedIn = true)
        {
            // A user counts as logged in only if the flag passed is true and AccountService.User
            // is non-null; every caller in this class uses the default true, so only the user is
            // tested.
            _isLoggedIn = loggedIn && AccountService.User != null;
        }

        private async void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            // ToBaseRelativePath strips the base URI, so a page at base + "login?returnUrl=x"
            // yields "login?returnUrl=x" and takes the login branch without validating the token.
            if (NavigationManager.ToBaseRelativePath(NavigationManager.Uri).StartsWith("login"))
            {
                _isLoginPage = true;
                _navigationSet = false;
                _locationChanged = true;
                StateHasChanged();
                return;
            }
            if (_locationChanged)
            {
                _navigationSet = false;
                _locationChanged = false;
            }
            // The token is validated before the login state is read, so CheckLoginStatus sees
            // AccountService.User as it stands after ValidateToken.
            await AccountService.ValidateToken();
            CheckLoginStatus();
            _isLoginPage = false;
            SetNavigation();
            StateHasChanged();
        }

        private async void SetNavigation()
        {
            await TimerUtils.SetTimeout(() =>
            {
                // Does nothing if no user is logged in or the lists were already published;
                // otherwise marks them published first, then emits both lists.
                if (!_isLoggedIn || _navigationSet) return;
                _navigationSet = true;
                NavigationService.NavigationItems.Next(_navigationItems);
                NavigationService.NavigationFooterItems.Next(_footerNavigationItems);
            }, 100);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Full shell only for a logged-in user off the login page; a visitor with no user on a
            // normal page also gets the bare layout, so Body is shown either way.
            if (_isLoggedIn && !_isLoginPage)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "pdm-page-container");
                builder.OpenComponent<Navigation>(2);
                builder.CloseComponent();
                builder.OpenElement(4, "main");
                builder.AddAttribute(5, "class", "pdm-page-content");
                builder.AddContent(6, Body);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenComponent<Components.GlobalSearch>(7);
                builder.CloseComponent();
                builder.OpenComponent<Drawer>(8);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(9, "main");
                builder.AddAttribute(10, "class", "pdm-page-content");
                builder.AddAttribute(11, "size", "full");
                builder.AddContent(12, Body);
                builder.CloseElement();
            }

            // Notifications and the error banner markup are emitted in both branches.
            builder.OpenComponent<Notifications>(13);
            builder.CloseComponent();
            builder.AddMarkupContent(15, "<div id=\"blazor-error-ui\">\r\n\tAn unhandled error has occurred.\r\n\t<a class=\"reload\" href>\r\n\t\tReload\r\n\t</a>\r\n\t<a class=\"dismiss\">🗙</a></div>");
        }
    }
}
