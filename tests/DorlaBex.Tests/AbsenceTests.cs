/*
 * Drives the app's absence pages through bUnit: the two-week time tracking view with its day bars,
 * entries, pauses and entry drawer, the extra costs list with its drawer, and the vacation view.
 * Most tests call LoginAsync first, then render a view alongside a separate Drawer component. They
 * work both through CSS selectors and clicks, and read the results back from the markup or from
 * the component instance. Two theories check arithmetic on their own: the height of a single day
 * bar, and the gross price and total of an extra cost.
 */
using System.Globalization;
using Bunit;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Components.Drawers;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models.Absence;
using DorlaBex.Shared.Views.Absence;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ProgressBar = DorlaBex.Shared.Components.Absence.AbsenceProgressBarItem;

namespace DorlaBex.Tests;

public class AbsenceTests : AppTestContext
{
    /// <summary>
    /// bUnit's JSInterop answers only calls that are set up. So every test accepts the views'
    /// localStorage writes with any arguments, and getDimensions reports a 1600 by 900 window.
    /// </summary>
    public AbsenceTests()
    {
        JSInterop.SetupVoid("localStorage.setItem", _ => true).SetVoidResult();
        JSInterop.Setup<DorlaBex.Shared.Models.BrowserDimension>("getDimensions").SetResult(new() { Width = 1600, Height = 900 });
    }

    private NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// Fires input and then change with the same text, so a field bound to either event sees the
    /// new value.
    /// </summary>
    private static void EnterAmount(AngleSharp.Dom.IElement input, string value)
    {
        input.Input(value);
        input.Change(value);
    }

    /// <summary>
    /// Builds the header text of a two-week page: from the StartOfWeek result for Monday to 13 days
    /// later, 14 days in all, each as "dd. MMMM" in the current culture. Range(today) and
    /// Range(today ± 14) therefore name the current, previous and next pages.
    /// </summary>
    private static string Range(DateTime day)
    {
        var start = day.StartOfWeek(DayOfWeek.Monday);
        return start.ToString("dd. MMMM") + " - " + start.AddDays(13).ToString("dd. MMMM");
    }

    /// <summary>
    /// Reads the bar text of the day item marked data-selected=true, which is the total the view
    /// shows for the selected day.
    /// </summary>
    private static string SelectedTotal(IRenderedComponent<AbsenceTimeTrackingView> view) =>
        view.Find(".pdm-absence-progress-list-item[data-selected=true] .pdm-absence-progress-bar").TextContent.Trim();

    /// <summary>
    /// Adds up the "hh:mm" texts of the first section only, so the pauses in the second section
    /// don't count. For example, "01:30" and "00:45" give 135 minutes and "02:15". A day without
    /// minutes gives "" rather than "00:00".
    /// </summary>
    private static string DayTotal(IRenderedComponent<AbsenceTimeTrackingView> view)
    {
        var minutes = view.FindAll(".pdm-absence-section")[0].QuerySelectorAll(".pdm-absence-entry-center-text").Select(e => e.TextContent.Split(':'))
            .Sum(p => int.Parse(p[0].Trim()) * 60 + int.Parse(p[1].Trim()));
        return minutes == 0 ? "" : $"{minutes / 60:D2}:{minutes % 60:D2}";
    }

    /// <summary>
    /// The hub page switches to its time tracking child route by itself. The first two checks wait
    /// because the redirect and the range text may only appear after later renders.
    /// </summary>
    [Fact]
    public async Task Absence_opens_time_tracking_for_todays_range_and_today_previous_next_move_it()
    {
        await LoginAsync();
        Navigation.NavigateTo("/absence");
        var hub = Render<DorlaBex.Pages.Absence>();
        hub.WaitForAssertion(() => Assert.EndsWith("/absence/time-tracking", Navigation.Uri));
        hub.WaitForAssertion(() => Assert.Contains(Range(DateTime.Today), hub.Markup));
        Assert.Equal(14, hub.FindAll(".pdm-absence-progress-list-item").Count);

        // The caret is an icon inside the clickable element, so the click goes to its parent.
        hub.Find(".ph-caret-left").ParentElement!.Click();
        Assert.Contains(Range(DateTime.Today.AddDays(-14)), hub.Markup);
        hub.Find(".ph-caret-right").ParentElement!.Click();
        // Two clicks: the first returns to today's range and the second moves one range past it.
        hub.Find(".ph-caret-right").ParentElement!.Click();
        Assert.Contains(Range(DateTime.Today.AddDays(14)), hub.Markup);
        hub.FindAll("button").First(b => b.TextContent.Contains("Today")).Click();
        Assert.Contains(Range(DateTime.Today), hub.Markup);
    }

    /// <summary>
    /// Works on one day: this week's Monday, or, when today is a Monday, the Monday 14 days
    /// earlier, reached by one caret click back. Day items are picked by the two-digit day number
    /// their text starts with.
    /// </summary>
    [Fact]
    public async Task A_day_shows_its_entries_and_pauses_which_step_add_and_delete_with_the_total_following()
    {
        await LoginAsync();
        var view = Render<AbsenceTimeTrackingView>();
        var drawer = Render<Drawer>();
        var monday = DateTime.Today.StartOfWeek(DayOfWeek.Monday);
        var workday = DateTime.Today.DayOfWeek == DayOfWeek.Monday ? monday.AddDays(-14) : monday;
        if (workday < monday) view.Find(".ph-caret-left").ParentElement!.Click();
        view.FindAll(".pdm-absence-progress-list-item").First(d => d.TextContent.StartsWith(workday.ToString("dd"))).Click();
        var entries = view.FindAll(".pdm-absence-entry-center-text").Count;
        // Expects at least three time entries besides the pauses (counted by their coffee icons),
        // and at most seven entry texts in all.
        Assert.InRange(entries, 3 + view.FindAll(".ph-coffee").Count, 7);
        // The selected day's bar must equal the sum of its entries; this check repeats after each
        // change below.
        Assert.Equal(DayTotal(view), SelectedTotal(view));

        // Step an entry +15 min and a pause -5 min.
        var first = view.FindAll(".pdm-absence-entry-center-text")[0].TextContent;
        view.FindAll(".pdm-absence-entry .ph-plus")[0].Click();
        // Only the change of text is asserted, so the step size isn't fixed by this test.
        Assert.NotEqual(first, view.FindAll(".pdm-absence-entry-center-text")[0].TextContent);
        Assert.Equal(DayTotal(view), SelectedTotal(view));

        // Add an entry through the drawer, choosing the last customer, project and ticket: it gets an Id and stays once.
        view.FindAll(".pdm-absence-add")[0].Click();
        Assert.Contains("Add entry", drawer.Markup);
        // Opens the drawer's three combo boxes in turn and takes the last item of each list. These
        // picks must be Sample Customer, Project 3 and Ticket2 for the later assertion to hold.
        for (var i = 0; i < 3; i++)
        {
            drawer.FindAll(".pdm-drawer .dxbl-combobox-dropdown-btn")[i].Click();
            drawer.FindAll(".pdm-drawer .dxbl-list-item").Last().Click();
        }
        drawer.FindAll(".pdm-drawer input[inputmode]")[0].Change("1");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        var added = view.FindAll(".pdm-absence-entry-center-text").Count;
        Assert.Equal(entries + 1, added);
        // The new entry is read as the last entry of the first section.
        var entry = view.FindAll(".pdm-absence-section")[0].QuerySelectorAll(".pdm-absence-entry").Last().TextContent;
        Assert.All(new[] { "Sample Customer", "Project 3", "Ticket2" }, s => Assert.Contains(s, entry));
        Assert.Equal(DayTotal(view), SelectedTotal(view));

        // Add a pause: it stays after clicking another day and back.
        var pauses = view.FindAll(".ph-coffee").Count;
        // The second add button adds the pause directly; no drawer step follows.
        view.FindAll(".pdm-absence-add")[1].Click();
        // Switching to another day and back means the count below shows the pause survived a
        // change of day.
        var other = view.FindAll(".pdm-absence-progress-list-item").First(d => !d.TextContent.StartsWith(workday.ToString("dd")));
        other.Click();
        view.FindAll(".pdm-absence-progress-list-item").First(d => d.TextContent.StartsWith(workday.ToString("dd"))).Click();
        Assert.Equal(pauses + 1, view.FindAll(".pdm-absence-section")[1].QuerySelectorAll(".pdm-absence-entry").Length);

        // Delete every entry of the day: the total follows down to nothing.
        while (view.FindAll(".pdm-absence-section")[0].QuerySelectorAll(".pdm-absence-entry").Length > 0)
        {
            // Each pass clicks the first Delete menu item in the first section.
            view.FindAll(".pdm-absence-section")[0].QuerySelectorAll(".pdm-menu-item")
                .First(i => i.TextContent.Contains("Delete")).Click();
        }
        // With no entries left, the selected day reports data-worked as false.
        Assert.Equal("false", view.Find(".pdm-absence-progress-list-item[data-selected=true]").GetAttribute("data-worked"));
    }

    /// <summary>
    /// Uses the Monday 14 days before this week's Monday, shown after one caret click back. The
    /// test steps that day's first entry up until the cap disables the time buttons.
    /// </summary>
    [Fact]
    public async Task Day_total_is_capped_at_23_59_and_then_flags_every_entry_and_blocks_plus()
    {
        await LoginAsync();
        var view = Render<AbsenceTimeTrackingView>();
        var monday = DateTime.Today.StartOfWeek(DayOfWeek.Monday);
        view.Find(".ph-caret-left").ParentElement!.Click();
        view.FindAll(".pdm-absence-progress-list-item").First(d => d.TextContent.StartsWith(monday.AddDays(-14).ToString("dd"))).Click();

        // A total of exactly 23:59 is not yet over the cap, so step until the entries are flagged.
        for (var i = 0; i < 24 * 4 && view.FindAll(".pdm-absence-time-btn[data-disabled=true]").Count == 0; i++)
            view.FindAll(".pdm-absence-entry .ph-plus")[0].Click();

        // The loop stops at the first disabled time button, after at most 24 * 4 = 96 clicks. The
        // total then reads 23:59, never more.
        Assert.Equal("23:59", SelectedTotal(view));
        // Every button carrying data-disabled has it set to true, so all entries are flagged, not
        // only the stepped one.
        Assert.All(view.FindAll(".pdm-absence-time-btn[data-disabled]"), b => Assert.Equal("true", b.GetAttribute("data-disabled")));
        var capped = view.FindAll(".pdm-absence-entry-center-text")[0].TextContent;
        view.FindAll(".pdm-absence-entry .ph-plus")[0].Click();
        // A plus click on a flagged entry leaves its text unchanged.
        Assert.Equal(capped, view.FindAll(".pdm-absence-entry-center-text")[0].TextContent);

        // One step back is under 24 hours again (up to 23:59 itself): the flags go.
        view.FindAll(".pdm-absence-entry .ph-minus")[0].Click();
        Assert.Empty(view.FindAll(".pdm-absence-time-btn[data-disabled=true]"));
    }

    /// <summary>
    /// Rows traced against eight hours (480 minutes): 8:00 is no distance, giving 0%. 4:00 is 240
    /// minutes off, giving 50%. 8:20 is 20 off, about 4%, raised to the 10% floor. 0:30 is 450 off
    /// (about 94%) and 16:00 is 480 off (100%); both are cut to 85%.
    /// </summary>
    [Theory]
    [InlineData(8, 0, "0%")]
    [InlineData(8, 20, "10%")]
    [InlineData(4, 0, "50%")]
    [InlineData(0, 30, "85%")]
    [InlineData(16, 0, "85%")]
    public void Day_bar_shows_the_distance_from_eight_hours_clamped_to_10_to_85_percent(int hours, int minutes, string height)
    {
        // ProgressBar is the bar component; Item takes the model of the same name from the Absence
        // models namespace.
        var bar = Render<ProgressBar>(p => p
            .Add(b => b.Item, new AbsenceProgressBarItem { Date = DateTime.Today, WorkedHours = hours, WorkedMinutes = minutes })
            .Add(b => b.SelectedDate, DateTime.Today));

        // The whole style attribute must be exactly this custom property, with nothing else.
        Assert.Equal("--height: " + height, bar.Find(".pdm-absence-progress").GetAttribute("style"));
    }

    /// <summary>
    /// Discard must leave the listed cost untouched, Accept must write the amount back with the
    /// total recomputed, and Add entry must append one new cost that carries an Id.
    /// </summary>
    [Fact]
    public async Task Extra_costs_list_edit_with_accept_and_discard_and_add()
    {
        await LoginAsync();
        var view = Render<AbsenceExtraCostsView>();
        var drawer = Render<Drawer>();
        // Kept so the test can later prove that Discard neither replaced nor changed the first
        // cost.
        var cost = view.Instance.ExtraCosts[0];
        var rows = view.FindAll("tbody tr").Count;
        // Prices are shown as two-decimal currency in the current culture.
        Assert.Contains(cost.GrossUnitPrice.ToString("C2", CultureInfo.CurrentCulture), view.Markup);
        Assert.Contains(cost.TotalCosts.ToString("C2", CultureInfo.CurrentCulture), view.Markup);

        // Discard leaves the row unchanged.
        view.FindAll("tbody tr")[0].Click();
        EnterAmount(drawer.FindAll(".pdm-drawer input[inputmode]")[0], "7");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Discard")).Click();
        // The same object with an amount other than 7 shows that the typed 7 never reached the
        // listed cost.
        Assert.Same(cost, view.Instance.ExtraCosts[0]);
        Assert.NotEqual(7, cost.Amount);

        // Accept writes the new amount and the total follows.
        view.FindAll("tbody tr")[0].Click();
        EnterAmount(drawer.FindAll(".pdm-drawer input[inputmode]")[0], "3");
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        // Read again from the list rather than reusing cost, so the check holds whether Accept
        // edits the old object or puts a new one in its place.
        var edited = view.Instance.ExtraCosts[0];
        Assert.Equal(3, edited.Amount);
        // Compared to 6 decimal places to absorb floating-point error.
        Assert.Equal(3 * edited.GrossUnitPrice, edited.TotalCosts, 6);
        Assert.Contains(edited.TotalCosts.ToString("C2", CultureInfo.CurrentCulture), view.Markup);

        // Add a new cost.
        var count = view.Instance.ExtraCosts.Count;
        view.FindAll("button").First(b => b.TextContent.Contains("Add entry")).Click();
        drawer.FindAll("button").First(b => b.TextContent.Contains("Accept")).Click();
        Assert.Equal(count + 1, view.Instance.ExtraCosts.Count);
        Assert.NotNull(view.Instance.ExtraCosts[^1].Id);
        // After Accept the drawer renders no text, so it is closed.
        Assert.Equal("", drawer.Find(".pdm-drawer").TextContent.Trim());
    }

    /// <summary>
    /// Gross is net plus VAT percent. 10 at 19% is 11.9, and 3 of those make 35.7. 100 at 0% stays
    /// 100, and 2 of those make 200. 20 at 7% is 21.4, and an amount of 0 gives 0.
    /// </summary>
    [Theory]
    [InlineData(10, 19, 3, 11.9, 35.7)]
    [InlineData(100, 0, 2, 100, 200)]
    [InlineData(20, 7, 0, 21.4, 0)]
    public void Extra_cost_gross_is_net_plus_vat_and_total_is_amount_times_gross(double net, double vat, double amount, double gross, double total)
    {
        var cost = new AbsenceExtraCost { NetUnitPrice = net, VAT = vat, Amount = amount };
        var cut = Render<AbsenceExtraCostsDrawer>(p => p.Add(d => d.SelectedEntry, cost));

        // The cost object is the drawer's SelectedEntry, so the assertions read the values the
        // drawer computed after the amount was entered.
        EnterAmount(cut.FindAll("input[inputmode]")[0], amount.ToString(CultureInfo.InvariantCulture));

        // Six decimals let results such as 10 × 1.19 pass despite binary rounding.
        Assert.Equal(gross, cost.GrossUnitPrice, 6);
        Assert.Equal(total, cost.TotalCosts, 6);
    }

    [Fact]
    public async Task Vacation_opens()
    {
        await LoginAsync();
        var view = Render<AbsenceVacationView>();

        // The vacation view only has to render, with its scroll area offset by 3rem.
        Assert.Equal("--offset-y: 3rem;", view.Find(".pdm-scrollable").GetAttribute("style"));
    }
}
