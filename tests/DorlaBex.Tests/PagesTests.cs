/*
 * Covers the remaining pages and shared components. Each test builds and disposes its own
 * AppTestContext, because this class does not derive from it. RenderAt stands in for the app's
 * router so a page can be opened by route without the log-in guard. The other tests render
 * components directly and drive them through clicks, inputs, and the JS interop calls that bUnit
 * records. Groups cover the start page, the global search overlay, the updates page with its
 * search and tag filters, support and tutorial routes, the info page exports, static pages, toasts
 * and the menu.
 */
using System.Runtime.CompilerServices;
using Bunit;
using DevExpress.Blazor;
using DorlaBex.Pages;
using DorlaBex.Pages.ServicePages;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Notification;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using WASMLocalLogger;
using Xunit;
using Index = DorlaBex.Pages.Index;
using GlobalSearch = DorlaBex.Shared.Components.GlobalSearch;

namespace DorlaBex.Tests;

/// <summary>
/// Each test owns its context, so the navigation URI and JS interop setups start fresh every time.
/// The static DataService.User and UiService are shared across tests.
/// </summary>
public class PagesTests
{
    /// <summary>Renders the app's own router at the given path, as App.razor does (without the log-in guard).</summary>
    private static IRenderedComponent<Router> RenderAt(AppTestContext ctx, string path)
    {
        // Navigating first sets the URI that the router matches when it renders.
        ctx.Services.GetRequiredService<NavigationManager>().NavigateTo(path);
        // The router scans the app assembly for routes, and Found wraps the matched RouteData in a
        // RouteView with no layout, so only the page itself renders.
        return ctx.Render<Router>(p => p
            .Add(r => r.AppAssembly, typeof(Program).Assembly)
            .Add(r => r.Found, (RenderFragment<RouteData>)(data => b =>
            {
                b.OpenComponent<RouteView>(0);
                b.AddComponentParameter(1, nameof(RouteView.RouteData), data);
                b.CloseComponent();
            })));
    }

    // ---------------------------------------------------------------- start page

    [Fact]
    public async Task StartPage_ShowsUnderConstructionAndItsThreeFlyoutsClosed()
    {
        using var ctx = new AppTestContext();
        await ctx.LoginAsync();
        // DataService.User is static. Clearing it after log-in checks that rendering the start
        // page sets it back to the account's user.
        DataService.User = null;

        var cut = RenderAt(ctx, "/");

        Assert.Contains("Sorry, this page is currently under construction.", cut.Markup);
        var flyouts = cut.FindComponents<DxFlyout>();
        // The start page has exactly these three flyouts, in this order, and none is open at
        // first.
        Assert.Equal(["Letzte 10 Projekte", "Favoriten", "Alle Ordner"], flyouts.Select(f => f.Instance.HeaderText));
        Assert.All(flyouts, f => Assert.False(f.Instance.IsOpen));
        Assert.Same(ctx.Account.User, DataService.User);
    }

    // ---------------------------------------------------------------- global search

    [Fact]
    public void GlobalSearch_ShortcutOpens_TextAndModeGiveGroupsWithShowMoreLess_ResultLinkClosesAndLinks()
    {
        using var ctx = new AppTestContext();
        var cut = ctx.Render<GlobalSearch>();
        Assert.Empty(cut.FindAll(".pdm-global-search"));

        // The shortcut is registered with a reference back to the overlay, and the shortcut calls OnShowGlobalSearch.
        var shortcut = ctx.JSInterop.VerifyInvoke("addGlobalSearchShortcut");
        // Argument 0 of the shortcut registration is a DotNetObjectReference to the overlay.
        // Calling OnShowGlobalSearch through it on the dispatcher acts like the JavaScript key
        // handler.
        var reference = Assert.IsType<Microsoft.JSInterop.DotNetObjectReference<GlobalSearch>>(shortcut.Arguments[0]);
        cut.InvokeAsync(reference.Value.OnShowGlobalSearch);
        Assert.Single(cut.FindAll(".pdm-global-search"));
        // The search button stays disabled until some text is entered.
        Assert.True(cut.Find(".pdm-search-btn").HasAttribute("disabled"));

        cut.Find(".pdm-global-search-field input").Input("Muster");
        cut.Find(".dxbl-combobox-dropdown-btn").Click();
        // The combo box lists its modes only after its dropdown button is clicked, and the mode is
        // matched on its trimmed text.
        cut.FindAll(".dxbl-list-item").Single(i => i.TextContent.Trim() == "Projects").Click();
        cut.Find(".pdm-search-btn").Click();

        // A single mode lists the entries without group headers or show more.
        Assert.NotEmpty(cut.FindAll(".pdm-global-search-result"));
        Assert.Empty(cut.FindAll(".pdm-global-search-result-group-header"));
        Assert.Empty(cut.FindAll(".pdm-global-search-result-load-more"));

        // Picking a mode clears the results; mode All groups them.
        cut.Find(".dxbl-combobox-dropdown-btn").Click();
        cut.FindAll(".dxbl-list-item").Single(i => i.TextContent.Trim() == "All").Click();
        // Changing the mode drops the earlier results, so the empty-state text shows until the
        // next search.
        Assert.Equal("No results", cut.Find(".pdm-global-search-no-results").TextContent);
        cut.Find(".pdm-search-btn").Click();
        // Mode All returns 20 groups, each with its own header.
        Assert.Equal(20, cut.FindAll(".pdm-global-search-result-group-header").Count);

        // A collapsed group of more than three shows three entries and "Show more"; expanded, all and "Show less".
        // (Groups come with random entries and a random expanded state: pick one with more than three entries.)
        AngleSharp.Dom.IElement Group(int i) => cut.FindAll(".pdm-global-search-result-group")[i];
        int Shown(int i) => Group(i).QuerySelectorAll(".pdm-global-search-result").Length;
        string? Toggle(int i) => Group(i).QuerySelector(".pdm-global-search-result-load-more")?.TextContent;
        // Finds a group that can toggle: one already expanded with more than three entries, or one
        // collapsed that shows "Show more".
        var index = cut.FindAll(".pdm-global-search-result-group").ToList().FindIndex(g =>
            g.QuerySelectorAll(".pdm-global-search-result").Length > 3 || g.QuerySelector(".pdm-global-search-result-load-more")?.TextContent == "Show more");
        // An expanded group is collapsed first, so the checks below always start from the
        // three-entry state.
        if (Toggle(index) == "Show less") Group(index).QuerySelector(".pdm-global-search-result-load-more")!.Click();
        Assert.Equal(3, Shown(index));
        Assert.Equal("Show more", Toggle(index));
        Group(index).QuerySelector(".pdm-global-search-result-load-more")!.Click();
        Assert.True(Shown(index) > 3);
        Assert.Equal("Show less", Toggle(index));
        // A second click collapses the group back to three entries, so the toggle works both ways.
        Group(index).QuerySelector(".pdm-global-search-result-load-more")!.Click();
        Assert.Equal(3, Shown(index));

        // A result is a link to its entry's Url; clicking it closes the overlay.
        var link = cut.Find(".pdm-global-search-result");
        // Each result's href is its entry's Url, which in the generated data starts with this
        // prefix.
        Assert.StartsWith("TestString_", link.GetAttribute("href"));
        link.Click();
        Assert.Empty(cut.FindAll(".pdm-global-search"));
    }

    // ---------------------------------------------------------------- updates

    private static IRenderedComponent<Updates> RenderUpdates(AppTestContext ctx)
    {
        // Waiting for the tag filters also ensures the entries are already shown, because they
        // render first.
        var cut = ctx.Render<Updates>();
        // The entries appear first and their tag filters with the next render.
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".pdm-filter-item")), TimeSpan.FromSeconds(5));
        return cut;
    }

    /// <summary>
    /// The version headings, trimmed, in display order.
    /// </summary>
    private static string[] Versions(IRenderedComponent<Updates> cut) =>
        cut.FindAll(".pdm-update-version").Select(v => v.TextContent.Trim()).ToArray();

    [Fact]
    public void Updates_ShowReleaseNotesNewestFirst_WithTheActiveVersionChip()
    {
        using var ctx = new AppTestContext();
        var cut = RenderUpdates(ctx);

        // Entries are newest first, and separators appear only between entries, which gives two
        // for three.
        Assert.Equal(["Version 0.0.8.52", "Version 0.0.8.51", "Version 0.0.8.50"], Versions(cut));
        Assert.Equal(2, cut.FindAll("hr").Count);
        var chips = cut.FindAll(".pdm-update-chip-container");
        // Only the newest entry carries the Active chip.
        Assert.Contains("Active", chips[0].TextContent);
        Assert.DoesNotContain("Active", chips[1].TextContent + chips[2].TextContent);
        // Entries that leave out lists show no such section.
        Assert.Single(cut.FindAll(".pdm-tickets-container"));
    }

    [Fact]
    public void Updates_SearchBoxNarrows_AndAnEmptySearchShowsAllAgain()
    {
        using var ctx = new AppTestContext();
        var cut = RenderUpdates(ctx);

        // The list narrows on each input event, and each of the two terms matches exactly one
        // entry.
        cut.Find(".pdm-search-field-dark input").Input("Routing");
        cut.WaitForAssertion(() => Assert.Equal(["Version 0.0.8.50"], Versions(cut)));

        cut.Find(".pdm-search-field-dark input").Input("Favicon");
        cut.WaitForAssertion(() => Assert.Equal(["Version 0.0.8.51"], Versions(cut)));

        // An empty term shows all three entries again, not none.
        cut.Find(".pdm-search-field-dark input").Input("");
        cut.WaitForAssertion(() => Assert.Equal(3, Versions(cut).Length));
    }

    [Fact]
    public void Updates_TagFiltersComeFromTheEntriesTags_CheckedOnesMustAllMatch()
    {
        using var ctx = new AppTestContext();
        var cut = RenderUpdates(ctx);

        var labels = cut.FindAll(".pdm-filter-item").Select(i => i.TextContent.Trim()).ToList();
        // Tags are collected from every entry and duplicates merged, which gives 13 distinct
        // filter items.
        Assert.Equal(13, labels.Count);
        Assert.Equal(labels.Count, labels.Distinct().Count());
        Assert.Contains("Routing", labels);

        // Each change event flips the filter whatever value is sent, so calling this again for the
        // same tag unchecks it.
        void Toggle(string tag) => cut.FindAll(".pdm-filter-item").Single(i => i.TextContent.Trim() == tag).QuerySelector("input")!.Change(true);

        Toggle("Updates & Releases");
        // Checked tags combine with AND. Each added tag narrows the list, and Routing is not on
        // the one remaining entry, so nothing is left.
        cut.WaitForAssertion(() => Assert.Equal(["Version 0.0.8.52", "Version 0.0.8.51"], Versions(cut)));
        Toggle("Navigation");
        cut.WaitForAssertion(() => Assert.Equal(["Version 0.0.8.51"], Versions(cut)));
        Toggle("Routing");
        cut.WaitForAssertion(() => Assert.Empty(Versions(cut)));
        Toggle("Routing");
        Toggle("Navigation");
        Toggle("Updates & Releases");
        // Once every tag is unchecked, in whatever order, the full list is back.
        cut.WaitForAssertion(() => Assert.Equal(3, Versions(cut).Length));
    }

    // ---------------------------------------------------------------- support and tutorials

    [Theory]
    [InlineData("/support", "How can we help you?")]
    [InlineData("/support/issues", "Issues")]
    [InlineData("/support/issues/7", "Issues")]
    [InlineData("/support/issues/create", "Create issue")]
    [InlineData("/support/issues/organization/delete/7", "Delete company issue")]
    [InlineData("/support/issues/organization/delete/7/cancel", "Delete company issue")]
    [InlineData("/support/issues/person/delete/7", "Delete tester issue")]
    [InlineData("/support/services-and-prices", "Services and prices")]
    [InlineData("/support/services-and-prices/create", "Create service")]
    [InlineData("/support/services-and-prices/delete/7", "Delete service")]
    [InlineData("/support/services-and-prices/companies/7", "Price lists")]
    [InlineData("/support/services-and-prices/persons/7", "Price lists")]
    public void Support_HubAndEachSubPageOpenWithTheirTitle(string path, string headline)
    {
        using var ctx = new AppTestContext();
        var cut = RenderAt(ctx, path);

        // Each route shows exactly one view title. A route with an id or a trailing cancel shows
        // the same title as its base page.
        cut.WaitForAssertion(() => Assert.Equal(headline, Assert.Single(cut.FindAll(".pdm-view-title")).TextContent.Trim()));
    }

    [Theory]
    [InlineData("/service/tutorial", typeof(TutorialOverview))]
    [InlineData("/service/tutorial/x", typeof(TutorialDetail))]
    public void Tutorials_OpenAtTheirRoutes(string path, Type page)
    {
        using var ctx = new AppTestContext();
        var cut = RenderAt(ctx, path);

        // The detail route accepts any segment after tutorial, here "x".
        Assert.Equal(page, cut.FindComponent<RouteView>().Instance.RouteData.PageType);
        Assert.Contains("Tutorials", cut.Markup);
    }

    // ---------------------------------------------------------------- info and static pages

    [Fact]
    public void Info_ListsTheInfo_AndBothExportsWriteTheirFiles()
    {
        using var ctx = new AppTestContext();
        // The builder is created without running a constructor. Its Services auto-property backing
        // field is then set through reflection to a collection with two registrations, whose count
        // the export checks.
        var builder = (WebAssemblyHostBuilder)RuntimeHelpers.GetUninitializedObject(typeof(WebAssemblyHostBuilder));
        var services = new ServiceCollection();
        services.AddSingleton<IGlobalService, GlobalService>();
        services.AddScoped<DrawerService>();
        typeof(WebAssemblyHostBuilder).GetField("<Services>k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!
            .SetValue(builder, services);
        // The Info page reads the service registrations from the builder held by IGlobalService.
        ctx.Services.GetRequiredService<IGlobalService>().BuilderReference = builder;
        // Two log lines give the log export known content.
        ctx.Services.GetRequiredService<InMemoryLog>().Add("first line");
        ctx.Services.GetRequiredService<InMemoryLog>().Add("second line");
        // writeFile is a void JS call, and this setup matches any arguments, so both exports
        // complete and are recorded.
        ctx.JSInterop.SetupVoid("writeFile", _ => true);

        var cut = ctx.Render<Info>();
        Assert.Contains("Informationen zur Programmversion", cut.Markup);
        var buttons = cut.FindAll("button");

        // Button index 1 writes the short services list. Its file name ends in an eight-digit and
        // a six-digit timestamp.
        buttons[1].Click();
        var services1 = ctx.JSInterop.VerifyInvoke("writeFile");
        Assert.Matches(@"^DorlaBex_Registered_Services_Short_\d{8}_\d{6}\.htm$", (string)services1.Arguments[0]!);
        var html = (string)services1.Arguments[1]!;
        // Each service becomes a table row of interface, lifetime and implementation, and a header
        // line gives the total.
        Assert.Contains("<td>IGlobalService</td><td>Singleton</td><td>GlobalService</td>", html);
        Assert.Contains("<h3>Count: 2 Services listed</h3>", html);

        buttons[3].Click();
        // VerifyInvoke with 2 expects exactly two writeFile calls so far, and index 1 is the one
        // from the log export.
        var log = ctx.JSInterop.VerifyInvoke("writeFile", 2)[1];
        Assert.StartsWith("DorlaBex_InMemoryLog_", (string)log.Arguments[0]!);
        // Log lines are joined by a single newline, with no newline at the end.
        Assert.Equal("first line\nsecond line", log.Arguments[1]);
    }

    [Theory]
    [InlineData("/help", "MainNavBar")]
    [InlineData("/impressum", "Musterbau Planung GmbH")]
    [InlineData("/datenschutz", "Datenschutz")]
    [InlineData("/intergator", "under construction")]
    [InlineData("/config", "under construction")]
    [InlineData("/home", "under construction")]
    [InlineData("/search", "under construction")]
    public void StaticPages_ShowTheirContent(string path, string text)
    {
        using var ctx = new AppTestContext();
        var cut = RenderAt(ctx, path);

        // Several routes share the under-construction text, and the legal pages show their own
        // content.
        Assert.Contains(text, cut.Markup);
    }

    // ---------------------------------------------------------------- toasts and menu

    [Fact]
    public void Toast_ClosesByItselfAndByItsCloseIcon()
    {
        using var ctx = new AppTestContext();
        var cut = ctx.Render<Notifications>();

        // Alerts are raised through the static UiService on the renderer's dispatcher. The first
        // has a 300 ms timeout and the second a 60 s timeout.
        cut.InvokeAsync(() => UiService.InvokeAlert(new Alert { Type = EAlertType.Info, Message = "Short one", Timeout = 300 }));
        cut.InvokeAsync(() => UiService.InvokeAlert(new Alert { Type = EAlertType.Error, Message = "Stays", Timeout = 60000 }));
        Assert.Equal(2, cut.FindAll(".pdm-alert").Count);

        // Within three seconds the 300 ms toast has closed by itself, leaving only the long-lived
        // one.
        cut.WaitForAssertion(() => Assert.Equal("Stays", Assert.Single(cut.FindAll(".pdm-alert-message")).TextContent), TimeSpan.FromSeconds(3));

        // The close icon removes the remaining toast long before its 60 s timeout runs out.
        cut.Find(".pdm-alert-close").Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".pdm-alert")), TimeSpan.FromSeconds(3));
    }

    [Fact]
    public void Menu_ItemWithoutAnAction_RendersAndClicksWithoutError()
    {
        using var ctx = new AppTestContext();
        var clicked = 0;
        var cut = ctx.Render<Menu>(p => p
            .Add(m => m.Items, [new MenuItem { Title = "Nothing" }, new MenuItem { Title = "Count", OnClick = () => clicked++ }])
            .Add(m => m.IsVisible, true)
            .Add(m => m.Id, "menu"));

        // Clicking an item without OnClick must not throw. Only the second item's handler runs, so
        // the counter ends at one.
        cut.FindAll(".pdm-menu-item")[0].Click();
        cut.FindAll(".pdm-menu-item")[1].Click();
        Assert.Equal(1, clicked);
    }
}
