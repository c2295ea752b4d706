/*
 * Drives the projects page through its rendered markup. Each test logs in, navigates to a route
 * and renders the page, then waits for the grid, tab and viewer markup that the page fills in over
 * several renders. The helpers limit queries to the visible tab, retry clicks until the current
 * handler takes them, and answer the viewer's browser-size call with the viewer's own private size
 * type, which is built by reflection. The constructor empties the static list of open viewer
 * windows, so the window limit starts from zero in every test. The last theory calls the
 * special-list reader directly to check its order and cut.
 */
using System.Reflection;
using AngleSharp.Dom;
using Bunit;
using DorlaBex.Dalrevo;
using DorlaBex.Shared;
using DorlaBex.Shared.Components.Projects;
using DorlaBex.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorlaBex.Tests;

/// <summary>
/// Uses LoginAsync, Render, Services, JSInterop and the collected Alerts, all of which come from
/// AppTestContext.
/// </summary>
public class ProjectsTests : AppTestContext
{
    /// <summary>
    /// Resolved on every access from the context's services. Calling NavigateTo after Render
    /// therefore changes the route of a page that is already rendered, and the overview test
    /// depends on this.
    /// </summary>
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    public ProjectsTests()
    {
        // App.razor sets the debug flag; the file viewer reads the browser size through the page's "getDimensions".
        GlobalConfiguration.AddOrUpdateConfiguration("DebugSettings:IfDefDebug", "False");
        // Must be set up before any render that opens a viewer, because the viewer asks for the
        // browser size.
        SetupWindowSize(1600, 900);
        // FileViewerWindows is static and outlives a single test. If it were not cleared, windows
        // left open by an earlier test would count toward the four-window limit and shift the
        // indexes the viewer test reads.
        FileViewerWindowsView.FileViewerWindows.Clear();
    }

    /// <summary>Answers "getDimensions" with the viewer's own (private) WindowSize type.</summary>
    private void SetupWindowSize(int width, int height)
    {
        // The null-forgiving operators turn a renamed type or property into an exception here, at
        // construction, rather than leaving a handler that answers nothing.
        var sizeType = typeof(FileViewerWindowsView).GetNestedType("WindowSize", BindingFlags.NonPublic)!;
        var size = Activator.CreateInstance(sizeType)!;
        sizeType.GetProperty("Width")!.SetValue(size, width);
        sizeType.GetProperty("Height")!.SetValue(size, height);
        // Setup<T> is generic in its result type, and a private type can't be named at compile
        // time. So the overload taking (BunitJSInterop, string, object[]) is picked by its
        // parameter list, closed over the nested type, and invoked with an empty argument array so
        // that it matches a call made without arguments. Single throws if the overloads no longer
        // match exactly one.
        var setup = typeof(BunitJSInteropSetupExtensions).GetMethods()
            .Single(m => m.Name == "Setup" && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(BunitJSInterop), typeof(string), typeof(object[])]))
            .MakeGenericMethod(sizeType).Invoke(null, [JSInterop, "getDimensions", Array.Empty<object>()])!;
        // SetResult is looked up on the handler's runtime type because its generic type isn't
        // known statically; the viewer then receives the instance built above.
        setup.GetType().GetMethod("SetResult")!.Invoke(setup, [size]);
    }

    /// <summary>
    /// The URL is set before Render, so the first render already sees the route. The default
    /// "projects" is the overview, which shows no grid rows.
    /// </summary>
    private async Task<IRenderedComponent<Pages.Projects>> RenderProjectsAsync(string path = "projects")
    {
        await LoginAsync();
        Navigation.NavigateTo(path);
        return Render<Pages.Projects>();
    }

    /// <summary>The content of the active tab (DxTabs keeps visited tabs hidden).</summary>
    private static IElement ActiveTab(IRenderedComponent<Pages.Projects> cut) =>
        cut.Find("div.dxbl-tabs-content:not([style])");

    /// <summary>
    /// Each row's cells are joined into one text, so the assertions match by substring.
    /// </summary>
    private static string[] GridNames(IElement scope) =>
        scope.QuerySelectorAll("tr.dxbl-grid-data-row").Select(r => r.TextContent).ToArray();

    /// <summary>
    /// Takes the first button whose markup contains the icon class name; if several buttons match,
    /// their order in the DOM decides which one.
    /// </summary>
    private static IElement Button(IElement scope, string icon) =>
        scope.QuerySelectorAll("button").First(b => b.InnerHtml.Contains(icon));

    /// <summary>
    /// Opens a project the way a user would: it waits for the full list, clicks the first row whose
    /// text contains the name, then waits for file icons in the project tab that becomes active.
    /// </summary>
    private async Task<IRenderedComponent<Pages.Projects>> OpenProjectAsync(string name)
    {
        var cut = await RenderProjectsAsync("projects/Projects/AllProjects");
        // Five is the number of projects the all-projects list gets from the stub; fewer rows
        // would mean the list had not loaded yet.
        Wait(cut, () => Assert.Equal(5, ActiveTab(cut).QuerySelectorAll("tr.dxbl-grid-data-row").Length));
        Click(cut, () => ActiveTab(cut).QuerySelectorAll("tr.dxbl-grid-data-row").First(r => r.TextContent.Contains(name)));
        Wait(cut, () => Assert.NotEmpty(ActiveTab(cut).QuerySelectorAll(".pdm-icon-item")));
        return cut;
    }

    /// <summary>The stub answers over loopback; builds running beside the tests slow it down.</summary>
    private static void Wait(IRenderedComponent<Pages.Projects> cut, Action assertion) =>
        cut.WaitForAssertion(assertion, TimeSpan.FromSeconds(15));

    /// <summary>Clicks once the element's handler is current (a late render of a loaded list replaces it).</summary>
    private static void Click(IRenderedComponent<Pages.Projects> cut, Func<IElement> find) => Wait(cut, () => find().Click());

    /// <summary>
    /// Matching by substring means that a node name contained in another node's name opens
    /// whichever of the two comes first.
    /// </summary>
    private static void OpenFile(IRenderedComponent<Pages.Projects> cut, string nodename) =>
        Click(cut, () => ActiveTab(cut).QuerySelectorAll(".pdm-icon-item").First(i => i.TextContent.Contains(nodename)));

    [Fact]
    public async Task Overview_sub_navigation_reaches_all_projects_in_grid_and_cards_favourites_last_opened_and_templates()
    {
        var cut = await RenderProjectsAsync();

        Assert.Equal(
            ["projects/Projects/AllProjects", "projects/Projects/Favourites", "projects/Projects/LastOpened", "projects/Projects/ProjectTemplates"],
            cut.FindAll("a.pdm-subnavigation-list-item").Select(a => a.GetAttribute("href")));
        // The overview route shows no grid until a list route is chosen.
        Assert.Empty(cut.FindAll("tr.dxbl-grid-data-row"));

        Navigation.NavigateTo("projects/Projects/AllProjects");
        Wait(cut, () => Assert.Equal(5, GridNames(ActiveTab(cut)).Length));
        // The "ph-dots-nine" button switches the list to card view, where titles sit in
        // .pdm-card-title.
        Click(cut, () => Button(ActiveTab(cut), "ph-dots-nine"));
        Wait(cut, () => Assert.Contains("2025-007 Brücke Mühlweg",
            ActiveTab(cut).QuerySelectorAll(".pdm-card-title").Select(t => t.TextContent.Trim())));

        Navigation.NavigateTo("projects/Projects/Favourites");
        // Assert.Collection checks both the count and the order: exactly these two projects, with
        // 2025-007 first.
        Wait(cut, () => Assert.Collection(GridNames(ActiveTab(cut)),
            r => Assert.Contains("2025-007", r), r => Assert.Contains("2024-001", r)));

        Navigation.NavigateTo("projects/Projects/LastOpened");
        Wait(cut, () => Assert.Collection(GridNames(ActiveTab(cut)),
            r => Assert.Contains("2024-014", r), r => Assert.Contains("2024-001", r), r => Assert.Contains("2025-021", r)));

        Navigation.NavigateTo("projects/Projects/ProjectTemplates");
        // The templates route is checked only by the presence of its component.
        Wait(cut, () => Assert.Single(cut.FindComponents<Pages.ProjectPages.ProjectTemplates>()));
    }

    [Fact]
    public async Task Search_opens_a_tab_with_the_matches_and_a_search_without_match_an_empty_list()
    {
        var cut = await RenderProjectsAsync();

        cut.Find(".pdm-subnavigation-header input").Input("lindenberg");
        Button(cut.Find(".pdm-subnavigation-header"), "ph-magnifying-glass").Click();
        Wait(cut, () => Assert.Equal(2, GridNames(ActiveTab(cut)).Length));
        // The active tab's label shows the search term in quotes.
        Assert.Contains("\"lindenberg\"", cut.Find(".dxbl-tabs-item.dxbl-active").TextContent);
        Assert.All(GridNames(ActiveTab(cut)), r => Assert.Matches("Rathaus|Feuerwehrhaus", r));

        cut.Find(".pdm-subnavigation-header input").Input("Hafenkran");
        Button(cut.Find(".pdm-subnavigation-header"), "ph-magnifying-glass").Click();
        // A term with no match still opens a tab, which holds the empty-list message instead of
        // rows.
        Wait(cut, () => Assert.Contains("Es konnten keine Projekte gefunden werden.", ActiveTab(cut).TextContent));
        Assert.Empty(GridNames(ActiveTab(cut)));
    }

    [Fact]
    public async Task Clicking_a_project_row_opens_its_tab_with_folder_tree_and_files_and_the_tab_closes()
    {
        var cut = await OpenProjectAsync("Rathaus");

        var tab = ActiveTab(cut);
        // The folder tree lists only these two folders, in this order.
        Assert.Equal(["Pläne", "Schriftverkehr"], tab.QuerySelectorAll(".pdm-folder-tree-list-item-title").Select(t => t.TextContent));
        Assert.Contains("Baubeschreibung", tab.QuerySelectorAll(".pdm-icon-name").Select(n => n.TextContent.Trim()));
        Assert.Contains("2024-001 Neubau Rathaus Lindenberg", cut.Find(".dxbl-tabs-item.dxbl-active").TextContent);

        // Click retries until the close button of the active tab has a current handler.
        Click(cut, () => cut.Find(".dxbl-tabs-item.dxbl-active .pdm-tabs-page-close"));
        Wait(cut, () => Assert.DoesNotContain(cut.FindAll(".pdm-tabs-page-title"), t => t.TextContent.Contains("Rathaus")));
    }

    [Fact]
    public async Task Closing_a_tab_left_of_the_active_one_keeps_the_active_tab()
    {
        var cut = await OpenProjectAsync("Rathaus");
        Click(cut, () => cut.Find(".pdm-tabs-add"));
        Wait(cut, () => Assert.StartsWith(Resource.AddProject, cut.Find(".dxbl-tabs-item.dxbl-active").TextContent.Trim()));

        // After the add tab is opened, the project tab sits to its left; closing that tab must not
        // move the selection.
        Click(cut, () => cut.FindAll(".dxbl-tabs-item").First(t => t.TextContent.Contains("Rathaus")).QuerySelector(".pdm-tabs-page-close")!);

        Wait(cut, () => Assert.DoesNotContain(cut.FindAll(".pdm-tabs-page-title"), t => t.TextContent.Contains("Rathaus")));
        Assert.StartsWith(Resource.AddProject, cut.Find(".dxbl-tabs-item.dxbl-active").TextContent.Trim());
    }

    [Fact]
    public async Task Files_open_viewer_windows_and_the_fifth_window_raises_the_limit_alert()
    {
        var cut = await OpenProjectAsync("Rathaus");

        var files = new[] { "Lageplan", "Ansicht Nord", "Baubeschreibung", "Kostenschätzung" };
        for (var i = 0; i < files.Length; i++)
        {
            // Wait runs synchronously inside the iteration, so the lambda reads the current i.
            // After opening file i, exactly i + 1 windows must exist; for example, the third file
            // gives 3.
            OpenFile(cut, files[i]);
            Wait(cut, () => Assert.Equal(i + 1, cut.FindAll(".pdm-file-viewer").Count));
        }
        // Each window's header shows the file name with its extension, in the order the files were
        // opened.
        Assert.Equal(
            ["Lageplan.pdf", "Ansicht Nord.png", "Baubeschreibung.docx", "Kostenschätzung.xlsx"],
            cut.FindAll(".pdm-file-viewer .dxbl-window-header-text").Select(h => h.TextContent));
        var windows = cut.FindAll(".pdm-file-viewer");
        // A PDF is embedded as a base64 data URL in an object element, and only the URL's start is
        // checked.
        Assert.StartsWith("data:application/pdf;base64,JVBERi0x", windows[0].QuerySelector("object")!.GetAttribute("data"));
        Assert.Contains("Massivbau mit drei Geschossen.", windows[2].TextContent);
        Assert.Contains("xls.", windows[3].TextContent);

        // The fifth file exceeds the limit: an alert is raised and the window count stays at four.
        OpenFile(cut, "Bestandsplan");
        Wait(cut, () => Assert.Contains(Alerts, a => a.Message == Resource.Alert_ToManyFileViewerWindows));
        Assert.Equal(4, cut.FindAll(".pdm-file-viewer").Count);
    }

    [Fact]
    public async Task A_file_type_without_viewer_raises_the_not_supported_alert_and_folder_rows_open_nothing()
    {
        var cut = await OpenProjectAsync("Rathaus");
        // The "ph-list-dashes" button switches to the details tree list.
        Click(cut, () => Button(ActiveTab(cut), "ph-list-dashes"));
        IElement Row(string name) => ActiveTab(cut).QuerySelectorAll("tr.dxbl-treelist-data-row").First(r => r.TextContent.Contains(name));
        // Clicking a folder row opens nothing; the single-alert assertion below also shows that
        // the click raised no alert.
        Row("Vorlagen").Click();
        // Expanding Schriftverkehr makes its children rows of the tree list.
        Row("Schriftverkehr").QuerySelector(".dxbl-treelist-expand-button")!.Click();
        Assert.Equal("2", Row("Baubeschreibung").QuerySelectorAll("td")[4].TextContent);

        Row("Anfrage Statik").Click();

        // Exactly one alert overall: the folder click added none, and the mail row added the
        // not-supported alert.
        Assert.Equal([Resource.Alert_FileTypeNotSupported], Alerts.Select(a => a.Message));
        Assert.Empty(cut.FindAll(".pdm-file-viewer"));
    }

    [Fact]
    public async Task Plus_tab_and_add_project_open_the_new_project_tab()
    {
        var cut = await RenderProjectsAsync("projects/Projects/AllProjects");

        Wait(cut, () => Assert.Equal(5, GridNames(ActiveTab(cut)).Length));
        // The "ph-plus" button in the list opens an add-project tab that holds the placeholder
        // text.
        Click(cut, () => Button(ActiveTab(cut), "ph-plus"));
        Wait(cut, () => Assert.Contains("Sorry, this page is currently under construction.", ActiveTab(cut).TextContent));
        Assert.StartsWith(Resource.AddProject, cut.Find(".dxbl-tabs-item.dxbl-active").TextContent.Trim());

        Click(cut, () => cut.Find(".pdm-tabs-add"));
        // The plus tab adds a second add-project tab instead of reusing the first. Both contents
        // stay in the DOM because visited tabs are kept hidden.
        Wait(cut, () => Assert.Equal(2, cut.FindAll(".dxbl-tabs-content").Count(c => c.TextContent.Contains("under construction"))));
        Assert.Equal(2, cut.FindAll(".pdm-tabs-page-title").Count(t => t.TextContent.StartsWith(Resource.AddProject)));
    }

    [Fact]
    public async Task Node_icons_follow_file_type_then_node_type_and_wastebasket_siblings_become_tree_roots()
    {
        var cut = await OpenProjectAsync("Rathaus");

        // ToDictionary throws on a duplicate key, so every node name in the icons view must be
        // unique.
        var icons = ActiveTab(cut).QuerySelectorAll(".pdm-icon-item")
            .ToDictionary(i => i.TextContent.Trim(), i => i.QuerySelector("img")!.GetAttribute("src"));
        Assert.Equal("/images/trash 1.png", icons["Papierkorb"]);
        Assert.Equal("/images/Folder Closed 1.png", icons["Pläne"]);
        // Vorlagen appears as a folder row in the tree list, yet it gets the template icon.
        Assert.Equal("/images/template.svg", icons["Vorlagen"]);
        Assert.Equal("/images/pdf-icon 1.png", icons["Lageplan"]);
        Assert.Equal("/images/word-icon 1.png", icons["Baubeschreibung"]);
        Assert.Equal("/images/excel-icon 1.png", icons["Kostenschätzung"]);
        Assert.Equal("/images/email.svg", icons["Anfrage Statik"]);

        // Details view: only the wastebasket's siblings are top-level rows, the files sit below.
        Click(cut, () => Button(ActiveTab(cut), "ph-list-dashes"));
        // The rows are listed by their second cell, in tree order.
        Assert.Equal(["Papierkorb", "Pläne", "Schriftverkehr", "Vorlagen"],
            ActiveTab(cut).QuerySelectorAll("tr.dxbl-treelist-data-row").Select(r => r.QuerySelectorAll("td")[1].TextContent.Trim()));
    }

    [Theory]
    [InlineData("mmuster", "Favourites", 0, new[] { "2025-007", "2024-001" })]
    [InlineData("mmuster", "LastViews", 2, new[] { "2024-014", "2024-001" })]
    [InlineData("mmuster", "Nothing stored", 0, new string[0])]
    public async Task Special_lists_come_newest_first_cut_to_the_maximum_per_user(string user, string filter, int max, string[] expected)
    {
        // The reader below is called only after login.
        await LoginAsync();

        // Each case checks the result for user, filter and max: a max of 0 still returns every
        // stored entry, a max of 2 keeps the first two, and an unknown filter returns an empty
        // list.
        var projects = await ProjectListEntry.ReadSpecialProjects(user, filter, max);

        Assert.Equal(expected, projects.Select(p => p.idstring));
        // For every entry, displayname equals name.
        Assert.All(projects, p => Assert.Equal(p.displayname, p.name));
    }
}
