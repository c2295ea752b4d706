/*
 * Tests the finance hub and its pages with bUnit against the stub's offers and sales taxes. The
 * three offer lists share their checks, written once as generic methods and run for each page type
 * through reflection. Every list check first waits for the stub's eight offers. Status filters are
 * set by changing check boxes on the dispatcher. Labels are compared through the localizer, so the
 * expectations hold for whatever resource language is loaded. Record tabs are checked through the
 * hub, which opens one tab for each clicked row.
 */
using System.Reflection;
using Bunit;
using DorlaBex.Dalrevo;
using DorlaBex.Pages;
using DorlaBex.Pages.FinancePages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Xunit;

namespace DorlaBex.Tests;

/// <summary>
/// The finance hub, its offer lists (offers, invoices, fee determination), the VAT page and the VAT
/// summary, against the stub's offers (data/offers.json) and sales taxes (data/salestaxes.json).
/// </summary>
public class FinanceTests : AppTestContext
{
    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();
    /// <summary>
    /// Expected labels and tab prefixes come from the app's resources, not from literal text.
    /// </summary>
    private IStringLocalizer<Resource> Localizer => Services.GetRequiredService<IStringLocalizer<Resource>>();

    /// <summary>
    /// Renders a list page and waits until its grid shows all eight stub offers, so every later
    /// check starts from the full list.
    /// </summary>
    private IRenderedComponent<TPage> RenderList<TPage>() where TPage : IComponent
    {
        var cut = Render<TPage>();
        cut.WaitForAssertion(() => Assert.Equal(8, cut.FindAll("tr.dxbl-grid-data-row").Count), TimeSpan.FromSeconds(5));
        return cut;
    }

    /// <summary>Runs one of the generic checks below for the list page given as a Type.</summary>
    private Task ForPage(string check, Type page) =>
        (Task)typeof(FinanceTests).GetMethod(check, BindingFlags.NonPublic | BindingFlags.Instance)!.MakeGenericMethod(page).Invoke(this, null)!;

    /// <summary>
    /// The first cell of each data row holds the subject.
    /// </summary>
    private static List<string> Subjects<T>(IRenderedComponent<T> cut) where T : IComponent =>
        cut.FindAll("tr.dxbl-grid-data-row").Select(r => r.QuerySelector("td")!.TextContent.Trim()).ToList();

    /// <summary>Sets a status filter member of an offer list, as its check boxes would.</summary>
    /// <summary>Opens the status filter under the funnel button if needed and sets one state's check box.</summary>
    private void SetFilter<TPage>(IRenderedComponent<TPage> cut, string state, bool value) where TPage : IComponent
    {
        // Opens the filter panel only when it is not already showing, so repeated calls reuse the
        // open panel.
        if (cut.FindAll(".pdm-status-filter").Count == 0)
            ClickFound(() => cut.Find(".pdm-filter-btn"));
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".pdm-status-filter label")));
        // The label is found and its check box changed in a single dispatcher call, so a render
        // cannot swap the element in between. Labels are matched by their localized text.
        Renderer.Dispatcher.InvokeAsync(() => cut.FindAll(".pdm-status-filter label")
            .First(l => l.TextContent.Trim() == Localizer[state].Value).QuerySelector("input")!.Change(value)).GetAwaiter().GetResult();
    }

    private static List<string> TabTitles<T>(IRenderedComponent<T> cut) where T : IComponent =>
        cut.FindAll(".pdm-tabs-page-title").Select(t => t.TextContent.Trim()).ToList();

    /// <summary>
    /// The selected tab header is the one whose aria-selected is true.
    /// </summary>
    private static string ActiveTab<T>(IRenderedComponent<T> cut) where T : IComponent =>
        cut.Find(".dxbl-tabs-item[aria-selected=true]").TextContent.Trim();

    /// <summary>
    /// Clicking a row opens its record in a tab. ClickFound looks the row up afresh on each try.
    /// </summary>
    private void ClickRow<T>(IRenderedComponent<T> cut, string subject) where T : IComponent =>
        ClickFound(() => cut.FindAll("tr.dxbl-grid-data-row").First(r => r.TextContent.Contains(subject)));

    // ---- the jobs ----

    [Fact]
    public async Task Finance_starts_with_the_overview_tab_and_its_sub_navigation()
    {
        await LoginAsync();
        Navigation.NavigateTo("/finance");

        var cut = Render<Finance>();

        // The hub starts with its own tab only, and the lookup on the last line throws unless the
        // overview component is rendered.
        Assert.Equal(["Finance"], TabTitles(cut));
        var links = cut.FindAll(".pdm-subnavigation-list-item").Select(a => a.GetAttribute("href")).ToList();
        Assert.Equal(["finance", "finance/offers", "finance/invoices", "finance/fee-determination", "finance/costs",
            "finance/sales", "finance/vat", "finance/vat-summary"], links);
        cut.FindComponent<Overview>();
    }

    [Theory]
    [InlineData(typeof(Offers))]
    [InlineData(typeof(Invoices))]
    [InlineData(typeof(FeeDetermination))]
    public async Task Offer_lists_show_the_stubs_offers_with_their_status_labels(Type page)
    {
        await LoginAsync();
        await ForPage(nameof(CheckLabels), page);
    }

    private async Task CheckLabels<TPage>() where TPage : IComponent
    {
        var cut = RenderList<TPage>();

        Assert.Contains("Umbau Bürogebäude Nord", Subjects(cut));
        var labels = cut.FindAll(".pdm-chip-container").Select(c => c.TextContent.Trim()).ToList();
        // Each of the seven states labels one offer, and one more offer has a status without a
        // label of its own. Both sides are sorted because the grid order is not checked.
        Assert.Equal(new[] { "Pending", "Draft", "InProgress", "Received", "Charged", "PartlyCharged", "Rejected" }
            .Select(k => Localizer[k].Value).Append("not defined").Order(), labels.Order());
        // Keeps the method asynchronous so it returns the Task that ForPage casts.
        await Task.CompletedTask;
    }

    [Fact]
    public async Task Status_filter_narrows_the_offer_list()
    {
        await LoginAsync();
        var cut = RenderList<Offers>();

        // Unchecking All clears the selection, so checking Received alone leaves only its offer.
        SetFilter(cut, "All", false);
        SetFilter(cut, "Received", true);

        cut.WaitForAssertion(() => Assert.Equal(["Sanierung Brücke Mühlweg"], Subjects(cut)));
    }

    [Fact]
    public async Task Opening_an_offer_twice_keeps_one_tab_and_selects_it()
    {
        await LoginAsync();
        Navigation.NavigateTo("/finance/offers");
        var cut = Render<Finance>();
        cut.WaitForAssertion(() => Assert.Equal(8, cut.FindAll("tr.dxbl-grid-data-row").Count), TimeSpan.FromSeconds(5));
        // A record tab's title is the localized prefix, a colon and the subject.
        var offerTab = $"{Localizer["Offer"].Value}: Tragwerksplanung Halle 3";

        ClickRow(cut, "Tragwerksplanung Halle 3");
        cut.WaitForAssertion(() => Assert.Equal(["Finance", offerTab], TabTitles(cut)));
        Assert.Equal(offerTab, ActiveTab(cut));
        // Goes back to the hub tab and waits for the grid again, since the list renders anew
        // before the row can be clicked.
        ClickFound(() => cut.FindAll(".dxbl-tabs-item")[0]);
        cut.WaitForAssertion(() => Assert.Equal("Finance", ActiveTab(cut)));
        cut.WaitForAssertion(() => Assert.Equal(8, cut.FindAll("tr.dxbl-grid-data-row").Count), TimeSpan.FromSeconds(5));
        // Clicking the same offer a second time must select its existing tab instead of adding
        // another.
        ClickRow(cut, "Tragwerksplanung Halle 3");

        cut.WaitForAssertion(() => Assert.Equal(offerTab, ActiveTab(cut)));
        Assert.Equal(["Finance", offerTab], TabTitles(cut));
    }

    [Fact]
    public async Task Vat_page_lists_the_sales_taxes_and_shows_the_selected_ones_details()
    {
        await LoginAsync();

        var cut = Render<DorlaBex.Pages.FinancePages.VAT>();
        cut.WaitForAssertion(() => Assert.Equal(4, cut.FindAll("tr.dxbl-grid-data-row").Count), TimeSpan.FromSeconds(5));
        Assert.Contains("Normalsteuersatz", cut.Markup);
        // Selecting a row fills the detail inputs. The rate and the date are formatted in the
        // current culture, which is why the expected values are built with ToString.
        cut.FindAll("tr.dxbl-grid-data-row").First(r => r.TextContent.Contains("Normalsteuersatz")).Click();

        cut.WaitForAssertion(() =>
        {
            var values = cut.FindAll("input").Select(i => i.GetAttribute("value")).ToList();
            Assert.Contains("Normalsteuersatz", values);
            Assert.Contains("AT", values);
            Assert.Contains(20m.ToString(), values);
            Assert.Contains(new DateTime(1984, 1, 1).ToShortDateString(), values);
        });
    }

    [Fact]
    public void Vat_page_shows_an_empty_list_when_the_load_returns_nothing()
    {
        // Not logged in: the data service answers nothing without asking the server.
        var cut = Render<DorlaBex.Pages.FinancePages.VAT>();

        // An empty grid shows exactly one empty-data row.
        cut.WaitForAssertion(() => Assert.Single(cut.FindAll("tr.dxbl-grid-empty-data-row")));
        Assert.Empty(cut.FindAll("tr.dxbl-grid-data-row"));
    }

    [Fact]
    public void Vat_summary_shows_the_chosen_dates_and_expense_type_in_the_report()
    {
        var cut = Render<VATSummary>();
        var start = new DateTime(2026, 3, 1).ToShortDateString();
        var end = new DateTime(2026, 3, 31).ToShortDateString();
        cut.FindAll("input.dxbl-date-edit-input")[0].Change(start);
        cut.FindAll("input.dxbl-date-edit-input")[1].Change(end);
        // Typing part of the name filters the combobox list before the item is clicked.
        cut.Find("input.dxbl-combobox-input").Input("Übern");
        cut.FindAll(".dxbl-list-item").First(i => i.TextContent.Contains("Übernachtung")).Click();
        // The report viewer is absent until Show report is clicked, and then it echoes the chosen
        // dates and expense type.
        Assert.Empty(cut.FindAll(".dxbl-report-viewer"));

        cut.FindAll("button").First(b => b.TextContent.Contains("Show report")).Click();

        var report = cut.Find(".dxbl-report-viewer").TextContent;
        Assert.Contains(start, report);
        Assert.Contains(end, report);
        Assert.Contains("Übernachtung", report);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public async Task Status_chips_follow_the_code_map_in_label_and_colour()
    {
        await LoginAsync();
        var cut = RenderList<Offers>();

        // Maps each subject to its chip label and data-color. ToDictionary throws on a repeated
        // subject, so the stub's subjects must stay distinct. Some colours are shared: danger for
        // Pending and Rejected, and info for Received and PartlyCharged.
        var chips = cut.FindAll("tr.dxbl-grid-data-row").ToDictionary(
            r => r.QuerySelector("td")!.TextContent.Trim(),
            r => (r.QuerySelector(".pdm-chip-container")!.TextContent.Trim(), r.QuerySelector(".pdm-chip-container")!.GetAttribute("data-color")));

        Assert.Equal((Localizer["Pending"].Value, "danger"), chips["Umbau Bürogebäude Nord"]);
        Assert.Equal((Localizer["Draft"].Value, "secondary"), chips["Tragwerksplanung Halle 3"]);
        Assert.Equal((Localizer["InProgress"].Value, "warn"), chips["Brandschutzkonzept Schule"]);
        Assert.Equal((Localizer["Received"].Value, "info"), chips["Sanierung Brücke Mühlweg"]);
        Assert.Equal((Localizer["Charged"].Value, "success"), chips["Neubau Kindergarten"]);
        Assert.Equal((Localizer["PartlyCharged"].Value, "info"), chips["Erweiterung Werkhalle"]);
        Assert.Equal((Localizer["Rejected"].Value, "danger"), chips["Parkhaus Bahnhofstraße"]);
        // 3 is no single state: no label of its own and the default colour.
        Assert.Equal(("not defined", "secondary"), chips["Gutachten Altbau"]);
    }

    [Theory]
    [InlineData(typeof(Offers))]
    [InlineData(typeof(Invoices))]
    [InlineData(typeof(FeeDetermination))]
    public async Task Status_filter_keeps_the_checked_states_and_none_leaves_the_list_empty(Type page)
    {
        await LoginAsync();
        await ForPage(nameof(CheckFilter), page);
    }

    private async Task CheckFilter<TPage>() where TPage : IComponent
    {
        var cut = RenderList<TPage>();

        // With All off, no offer shows. Each state that is checked adds its offers, and unchecking
        // a state removes them again.
        SetFilter(cut, "All", false);
        cut.WaitForAssertion(() => Assert.Empty(Subjects(cut)));

        SetFilter(cut, "Draft", true);
        SetFilter(cut, "Rejected", true);
        cut.WaitForAssertion(() => Assert.Equal(["Parkhaus Bahnhofstraße", "Tragwerksplanung Halle 3"], Subjects(cut).Order()));

        SetFilter(cut, "Draft", false);
        cut.WaitForAssertion(() => Assert.Equal(["Parkhaus Bahnhofstraße"], Subjects(cut)));

        // All again brings back every offer, Pending (0) and status 3 too.
        SetFilter(cut, "All", true);
        // All eight offers, including the one whose status has no label.
        cut.WaitForAssertion(() => Assert.Equal(8, Subjects(cut).Count));
        await Task.CompletedTask;
    }

    [Theory]
    [InlineData(typeof(Offers), "Offer")]
    [InlineData(typeof(Invoices), "Invoices")]
    [InlineData(typeof(FeeDetermination), "FeeDetermination")]
    public async Task A_record_tab_of_any_list_opens_as_the_active_tab(Type page, string prefixKey)
    {
        await LoginAsync();
        // Maps the page type to its route under /finance; any type other than these two falls to
        // fee-determination.
        var path = page == typeof(Offers) ? "offers" : page == typeof(Invoices) ? "invoices" : "fee-determination";
        Navigation.NavigateTo("/finance/" + path);
        var cut = Render<Finance>();
        cut.WaitForAssertion(() => Assert.Equal(8, cut.FindAll("tr.dxbl-grid-data-row").Count), TimeSpan.FromSeconds(5));

        ClickRow(cut, "Neubau Kindergarten");

        var recordTab = $"{Localizer[prefixKey].Value}: Neubau Kindergarten";
        Assert.Equal(["Finance", recordTab], TabTitles(cut));
        Assert.Equal(recordTab, ActiveTab(cut));
        // The record tab's content is the under-construction component, and FindComponent throws
        // if it is absent.
        cut.FindComponent<DorlaBex.Shared.Components.UnderConstruction>();
    }
}
