/*
 * Renders the HR pages with bUnit against the in-process stub server. Tests that need data first
 * log in through the app's account service; the loading-panel test stays signed out so the page
 * gets no employees. Between them the tests check the HR sub-navigation and which page each route
 * opens, the employee and hour-rate grids handing the clicked row to their detail components, the
 * 14-day stepping of two planning pages, and where the shown range starts.
 */
using Bunit;
using DorlaBex.Pages;
using DorlaBex.Pages.HRPages;
using DorlaBex.Shared.Components.HR;
using DorlaBex.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorlaBex.Tests;

public class HrTests : AppTestContext
{
    /// <summary>
    /// Timeout for the assertions that wait on replies from the stub server.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    [Theory]
    [InlineData("hr", typeof(Overview))]
    [InlineData("hr/overview", typeof(Overview))]
    [InlineData("hr/employees", typeof(EmployeeOverview))]
    [InlineData("hr/hourrates", typeof(HourRates))]
    [InlineData("hr/houradministration", typeof(TimeSheetAdministration))]
    [InlineData("hr/resourceplanning", typeof(ResourcePlanning))]
    [InlineData("hr/absences", typeof(Absences))]
    public async Task Hr_shows_its_sub_navigation_and_opens_each_page(string path, Type page)
    {
        await LoginAsync();
        Navigation.NavigateTo(path);

        // The part after "hr/" is the page key, so "hr/employees" gives "employees"; plain "hr"
        // (two characters) gives null, and the theory expects that to open Overview.
        var cut = Render<HR>(p => p.Add(x => x.selectedPage, path.Length > 3 ? path[3..] : null));

        Assert.Equal(["hr/overview", "hr/employees", "hr/hourrates", "hr/houradministration", "hr/resourceplanning", "hr/absences"],
            cut.FindAll("a.pdm-subnavigation-list-item").Select(a => a.GetAttribute("href")));
        // Retried, since the chosen page type may be set only after the first render.
        cut.WaitForAssertion(() => Assert.Equal(page, cut.FindComponent<DynamicComponent>().Instance.Type));
    }

    [Fact]
    public async Task Employee_overview_lists_the_valid_employees_and_shows_the_selected_ones_details()
    {
        await LoginAsync();
        var cut = Render<EmployeeOverview>();
        cut.WaitForAssertion(() => Assert.Contains("Lukas Schulte", cut.Markup), Wait);
        Assert.Contains("Eva Berger", cut.Markup);
        // The overview must filter out some employees.
        Assert.DoesNotContain("Sabine Hoffmann", cut.Markup);

        // Clicked through ClickFound because the grid focuses a row after its render, which could
        // take the row's handler away between finding and clicking.
        ClickFound(() => cut.FindAll("tr").First(r => r.TextContent.Contains("Max Muster")));
        ClickFound(() => cut.FindAll(".dxbl-fl-tab-pages .dxbl-tabs-item")[0]);

        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == "Muster"));
        // Exactly two inputs hold the surname and first name, so no other field repeats them.
        Assert.Equal(2, cut.FindAll("input").Count(i => i.GetAttribute("value") is "Muster" or "Max"));
        Assert.Equal("Max", cut.FindComponent<HRDetails>().Instance.SelectedEmployee.firstnames);
    }

    [Fact]
    public void Employee_overview_hides_its_loading_panel_when_no_employees_come_back()
    {
        // No user is signed in, so the employee request returns null.
        var cut = Render<EmployeeOverview>();
        cut.WaitForAssertion(() => Assert.Equal("false", cut.Find("[aria-busy]").GetAttribute("aria-busy")), Wait);
    }

    [Fact]
    public async Task Hour_rates_lists_the_employees_and_hands_the_selected_one_to_its_rate_tabs()
    {
        await LoginAsync();
        var cut = Render<HourRates>();
        cut.WaitForAssertion(() => Assert.Contains("Schulte", cut.Markup), Wait);
        Assert.Contains("Interne Stundensätze", cut.Markup);
        // The row's title attribute carries the salutation, one per row.
        Assert.NotNull(cut.FindAll("tr").First(r => r.TextContent.Contains("Schulte")).QuerySelector("span[title=Herr]"));
        Assert.NotNull(cut.FindAll("tr").First(r => r.TextContent.Contains("Berger")).QuerySelector("span[title=Frau]"));

        ClickFound(() => cut.FindAll("tr").First(r => r.TextContent.Contains("Schulte")));

        cut.WaitForAssertion(() => Assert.Equal("Lukas", cut.FindComponent<HRHourRatesDetails>().Instance.SingleContact?.firstnames));
    }

    [Theory]
    [InlineData(typeof(TimeSheetAdministration), ".pdm-date-btn-text")]
    [InlineData(typeof(ResourcePlanning), ".alvavan-date-btn-text")]
    public void Today_previous_and_next_step_the_shown_14_days(Type page, string label)
    {
        // The page type is only known at run time, so it is rendered through a render fragment.
        var cut = Render(b => { b.OpenComponent(0, page); b.CloseComponent(); });
        var monday = DateTime.Today.StartOfWeek(DayOfWeek.Monday);
        // Expected label for 14 days from start: a start of 14 Dec 2026 runs to 27 Dec 2026, with
        // month names in the current culture.
        string Range(DateTime start) => start.ToString("dd. MMMM") + " - " + start.AddDays(13).ToString("dd. MMMM");
        AngleSharp.Dom.IElement Button(string icon) => cut.FindAll("button").First(b => b.InnerHtml.Contains(icon));

        Assert.Equal(Range(monday), cut.Find(label).TextContent.Trim());
        Button("ph-caret-right").Click();
        Assert.Equal(Range(monday.AddDays(14)), cut.Find(label).TextContent.Trim());
        // Two steps back from +14 days lands on -14 days.
        Button("ph-caret-left").Click();
        Button("ph-caret-left").Click();
        Assert.Equal(Range(monday.AddDays(-14)), cut.Find(label).TextContent.Trim());
        // The first button is taken to be the one that returns to the current week.
        cut.FindAll("button")[0].Click();
        Assert.Equal(Range(monday), cut.Find(label).TextContent.Trim());
    }

    [Theory]
    [InlineData("2026-12-14", "2026-12-14")]
    [InlineData("2026-12-16", "2026-12-14")]
    [InlineData("2026-12-20", "2026-12-14")]
    [InlineData("2027-01-01", "2026-12-28")]
    public void The_shown_range_starts_on_the_monday_on_or_before_the_date(string date, string monday)
    {
        // The added 15 hours must be dropped, so the result is midnight of that Monday; 2027-01-01
        // is a Friday and goes back to 2026-12-28, and Sunday 2026-12-20 goes back six days.
        Assert.Equal(DateTime.Parse(monday), DateTime.Parse(date).AddHours(15).StartOfWeek(DayOfWeek.Monday));
    }
}
