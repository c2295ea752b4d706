/*
 * Covers the application log-in and session lifecycle against the test server. The cases are the
 * log-in form and its alerts, the redirect to a returnUrl, restoring a stored session in a fresh
 * context, the guard that sends protected pages to log-in, a token the server has revoked, and
 * logout from the main menu. Tests read the shared Account, the static DataService.User and the
 * Alerts collected by AppTestContext. Several assert that Account.User and DataService.User are
 * the same object, so any change to the session has to keep both pointing at one user.
 */
using Bunit;
using DorlaBex.Pages;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorlaBex.Tests;

public class LoginTests : AppTestContext
{
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Fills the two text inputs in order, user name first. The user name is sent as a change event
    /// and the password as an input event.
    /// </summary>
    private IRenderedComponent<Login> RenderLogin(string user, string password)
    {
        var cut = Render<Login>();
        var inputs = cut.FindAll("input.dxbl-text-edit-input");
        inputs[0].Change(user);
        inputs[1].Input(password);
        return cut;
    }

    [Fact]
    public void Login_form_shows_its_fields_and_an_empty_user_name_raises_the_alert()
    {
        var cut = RenderLogin("", "secret");

        Assert.Contains("Anmelden", cut.Markup);
        Assert.Contains("Passwort vergessen?", cut.Markup);
        Assert.Contains("ph-eye", cut.Markup);
        cut.Find("button.pdm-login-button").Click();

        // With an empty user name the attempt fails before any session exists, so the alert shows
        // and Account.User stays null.
        Assert.Contains(Alerts, a => a.Message == "Fehler beim Anmelden!");
        Assert.Null(Account.User);
    }

    [Fact]
    public async Task Right_password_logs_in_and_goes_to_the_return_url()
    {
        // The returnUrl is URL-encoded, and after log-in the app navigates to its decoded path.
        Navigation.NavigateTo("/login?returnUrl=%2Fupdates");
        var cut = RenderLogin("mmuster", "Start123!");

        cut.Find("button.pdm-login-button").Click();

        // Navigation follows the asynchronous log-in, so the URI is polled with Eventually.
        await Eventually(() => Assert.EndsWith("/updates", Navigation.Uri));
        Assert.Equal("Max", Account.User.FirstName);
        // Same checks reference identity, so the data service must hold the account's own user
        // object.
        Assert.Same(Account.User, DataService.User);
    }

    [Fact]
    public void Wrong_password_stays_on_login_with_an_alert_and_the_button_enabled_again()
    {
        Navigation.NavigateTo("/login");
        var cut = RenderLogin("mmuster", "wrong");

        cut.Find("button.pdm-login-button").Click();

        // This message differs from the form's own alert for an empty name, and it arrives only
        // after the request fails.
        cut.WaitForAssertion(() => Assert.Contains(Alerts, a => a.Message == "Username or password is incorrect"));
        // The button is disabled while the request runs and must be enabled again after the
        // failure so the user can retry.
        cut.WaitForAssertion(() => Assert.False(cut.Find("button.pdm-login-button").HasAttribute("disabled")));
        Assert.EndsWith("/login", Navigation.Uri);
        Assert.Null(DataService.User);
    }

    [Fact]
    public async Task A_reload_restores_the_stored_session_and_a_page_opens_directly()
    {
        await LoginAsync();
        // The last value written to localStorage is taken as the serialized session. Argument 0 of
        // setItem is the key and argument 1 is the value.
        var stored = (string)JSInterop.Invocations["localStorage.setItem"].Last().Arguments[1]!;

        // A second context stands in for a reload. It has no user until Initialize reads the
        // session back through the mocked getItem, which returns the stored value for any key.
        using var reloaded = new AppTestContext();
        reloaded.JSInterop.Setup<string>("localStorage.getItem", _ => true).SetResult(stored);
        await reloaded.Account.Initialize();
        var navigation = reloaded.Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo("/account/personal-data");
        // With the session restored, rendering App at a protected path must open that page
        // directly instead of redirecting to log-in.
        var app = reloaded.Render<App>();

        Assert.Equal("mmuster", reloaded.Account.User.Username);
        // DataService is used through its type name, so this checks that the reloaded account set
        // the shared user as well.
        Assert.Same(reloaded.Account.User, DataService.User);
        app.WaitForAssertion(() => Assert.Single(app.FindComponents<Pages.AccountPages.PersonalData>()));
        Assert.EndsWith("/account/personal-data", navigation.Uri);
    }

    [Fact]
    public void Without_a_session_a_protected_page_sends_to_login_with_the_return_url()
    {
        Navigation.NavigateTo("/account/my-projects");

        Render<App>();

        // The guard encodes the requested path into returnUrl, the same form the return-URL test
        // follows after log-in.
        Assert.EndsWith("/login?returnUrl=%2Faccount%2Fmy-projects", Navigation.Uri);
    }

    [Fact]
    public async Task A_token_the_server_no_longer_accepts_ends_the_session()
    {
        await LoginAsync();
        using (var client = new HttpClient())
        {
            // Logging out directly on the server revokes the token while the client still holds
            // the user, until it validates again.
            var request = new HttpRequestMessage(HttpMethod.Post, TestServer.Url + "/logout");
            request.Headers.Add("token", Account.User.Token);
            (await client.SendAsync(request)).EnsureSuccessStatusCode();
        }

        // The server rejects the token during validation, so both user references are cleared and
        // the app goes to log-in.
        await Account.ValidateToken();

        Assert.Null(Account.User);
        Assert.Null(DataService.User);
        Assert.EndsWith("/login", Navigation.Uri);
    }

    [Fact]
    public async Task The_main_menu_lists_each_area_and_logout_returns_to_login()
    {
        await LoginAsync();
        Navigation.NavigateTo("/");
        // MainLayout gets a trivial body fragment, because only its navigation is under test here.
        var layout = Render<MainLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddContent(0, "body"))));

        // The menu fills in after the user is known, so the item count is polled for up to three
        // seconds.
        layout.WaitForAssertion(() => Assert.Equal(16, layout.FindAll("nav.pdm-navigation li a").Count), TimeSpan.FromSeconds(3));
        var routes = layout.FindAll("nav.pdm-navigation li a").Select(a => a.GetAttribute("href")).ToList();
        Assert.Equal(["/", "/intergator", "/projects", "/contacts", "/finance", "/mail", "/calendar", "/tasks", "/absence", "/hr",
            "/updates", "/support", "/account", "/config", "/info", "/help"], routes);

        // A count above 0 shows on the item as a badge; the 0 that Updates sends once visited shows none.
        UiService.InvokeNavigationItem(new NavigationItem { Title = "Updates", Notifications = 2 });
        layout.WaitForAssertion(() => Assert.Equal("2", layout.Find(".pdm-navigation-badge").TextContent));
        UiService.InvokeNavigationItem(new NavigationItem { Title = "Updates", Notifications = 0 });
        layout.WaitForAssertion(() => Assert.Empty(layout.FindAll(".pdm-navigation-badge")));

        layout.Find("a.pdm-navigation-logout").Click();

        layout.WaitForAssertion(() => Assert.Null(Account.User));
        Assert.EndsWith("/login", Navigation.Uri);
        // A fresh App render at the root must redirect to log-in again, which shows the session is
        // gone and not just that the URI changed.
        Navigation.NavigateTo("/");
        Render<App>();
        Assert.Contains("/login?returnUrl=", Navigation.Uri);
    }

    [Theory]
    [InlineData("account/my-projects", typeof(Pages.AccountPages.MyProjects))]
    [InlineData("account/personal-data", typeof(Pages.AccountPages.PersonalData))]
    [InlineData("account/personal-settings", typeof(Pages.AccountPages.PersonalSettings))]
    public async Task Account_shows_its_sub_navigation_and_each_sub_page(string path, Type page)
    {
        await LoginAsync();
        Navigation.NavigateTo("/" + path);

        // No parameter is passed, so Account chooses its sub-page from the current path set above.
        var cut = Render<Account>();

        Assert.Equal(["account/my-projects", "account/personal-data", "account/personal-settings"],
            cut.FindAll(".pdm-subnavigation a").Select(a => a.GetAttribute("href")));
        cut.WaitForAssertion(() => Assert.Equal(page, cut.FindComponent<DynamicComponent>().Instance.Type));
    }
}
