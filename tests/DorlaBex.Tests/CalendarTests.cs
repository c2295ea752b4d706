/*
 * Drives the calendar page through the bUnit renderer against the stub server. Each test logs in
 * to the app, renders the page, fills the mailbox popup and then retries until the scheduler text
 * shows the expected appointment subjects. Every expected day is counted from Monday of the
 * current week, the same week the stub moves its events into, so the tests hold on any day they
 * run. Clicks run on the renderer's dispatcher and checks go through WaitForAssertion, because
 * each load of appointments renders the page again. The final theory leaves the page aside and
 * asks the mail API directly for a date range.
 */
using System.Globalization;
using AngleSharp.Dom;
using Bunit;
using DorlaBex.Shared;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Services;
using Xunit;
using CalendarPage = DorlaBex.Pages.Calendar;

namespace DorlaBex.Tests;

/// <summary>
/// The calendar jobs against the stub's calendar service: mailbox max.muster@dorlabex.example (password
/// Postfach2026) with the calendars "Kalender" and "Projekttermine". The stub moves the events of
/// data/calendarevents.json into the current week: "Messe BAU" runs from the Sunday before to Wednesday 00:00,
/// "Teambesprechung" is on Monday, "Statik-Abstimmung" (Projekttermine) on Tuesday, "Baustellenbegehung Nordhafen"
/// on Wednesday, "Planungsrunde" next Monday and "Jahresabschluss" on Tuesday of the week before.
/// </summary>
public class CalendarTests : AppTestContext
{
    /// <summary>
    /// Upper bound for every retry loop in this class, since appointment loads finish after the
    /// render that started them.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    /// <summary>
    /// Anchor for every expected day below: Monday.AddDays(n) names the weekday n days later,
    /// matching the days the class summary gives.
    /// </summary>
    private static readonly DateTime Monday = DateTime.Today.StartOfWeek(DayOfWeek.Monday);

    /// <summary>
    /// Logs in to the app before the render, then submits the mailbox popup with the given
    /// password. It returns without waiting, so each caller waits for the outcome it expects.
    /// </summary>
    private async Task<IRenderedComponent<CalendarPage>> RenderCalendarAsync(string password)
    {
        await LoginAsync();
        var cut = Render<CalendarPage>();
        cut.Find("#tbUserid").Change("max.muster@dorlabex.example");
        cut.Find("#tbPassword").Change(password);
        cut.Find(".dxbl-popup-body button").Click();
        return cut;
    }

    /// <summary>
    /// Waiting for Monday's appointment proves both that the mailbox login succeeded and that the
    /// first week load finished before a test goes on.
    /// </summary>
    private async Task<IRenderedComponent<CalendarPage>> RenderCalendarLoggedInAsync()
    {
        var cut = await RenderCalendarAsync("Postfach2026");
        cut.WaitForAssertion(() => Assert.Contains("Teambesprechung", Scheduler(cut)), Wait);
        return cut;
    }

    /// <summary>
    /// Finds and clicks the element on the renderer's dispatcher, so that a render still under way (the page renders
    /// again after each load of appointments) cannot replace it in between.
    /// </summary>
    private static void Click(IRenderedComponent<CalendarPage> cut, Func<IElement> find) =>
        cut.InvokeAsync(() => find().Click()).GetAwaiter().GetResult();

    /// <summary>The text of the scheduler, where the appointments show.</summary>
    private static string Scheduler(IRenderedComponent<CalendarPage> cut) => cut.Find(".pdm-scheduler").TextContent;

    /// <summary>
    /// Opens the view combobox and picks the item whose trimmed text equals the view name. Each
    /// step finds its element inside Click, so a re-render between the two clicks cannot leave a
    /// stale element.
    /// </summary>
    private static void ChooseView(IRenderedComponent<CalendarPage> cut, string view)
    {
        Click(cut, () => cut.Find(".pdm-scheduler-selector .dxbl-combobox-dropdown-btn"));
        Click(cut, () => cut.FindAll(".pdm-scheduler-selector .dxbl-list-item").First(i => i.TextContent.Trim() == view));
    }

    /// <summary>Clicks the day in the mini calendar's six-week grid of the month it shows.</summary>
    private static void PickDate(IRenderedComponent<CalendarPage> cut, DateTime date)
    {
        // The header title is parsed back, in the current culture, to learn which month the grid
        // shows. The six-week grid also holds days of the neighbouring months, so one day number
        // can occur twice. The other-month class decides between them: a date outside the shown
        // month must carry that class, and a date inside it must not.
        var shown = DateTime.ParseExact(cut.Find(".pdm-calendar-container .dxbl-calendar-header-title").TextContent, "MMMM yyyy", CultureInfo.CurrentCulture);
        Click(cut, () => cut.FindAll(".pdm-calendar-container .dxbl-calendar-day")
            .First(d => d.TextContent == date.Day.ToString() && d.ClassList.Contains("dxbl-calendar-other-month") == (date.Month != shown.Month)));
    }

    /// <summary>
    /// Retries until every expected subject is in the scheduler text and none of the excluded ones
    /// is, so a check cannot pass on a reload that is only half done.
    /// </summary>
    private static void AssertShows(IRenderedComponent<CalendarPage> cut, string[] shown, string[] notShown) =>
        cut.WaitForAssertion(() =>
        {
            var scheduler = Scheduler(cut);
            Assert.All(shown, s => Assert.Contains(s, scheduler));
            Assert.All(notShown, s => Assert.DoesNotContain(s, scheduler));
        }, Wait);

    [Fact]
    public async Task Wrong_password_or_empty_mailbox_is_refused_with_the_services_message()
    {
        // A wrong password must put the service's refusal into the error box, keep the popup open
        // and list no calendar.
        var cut = await RenderCalendarAsync("wrong");

        cut.WaitForAssertion(() => Assert.Contains("refused the user name or password", cut.Find("#tbError").GetAttribute("value")), Wait);
        Assert.NotEmpty(cut.FindAll(".dxbl-popup"));
        Assert.DoesNotContain("Projekttermine", cut.Markup);

        // Clears the user name and submits again, which must give a different message than the
        // refusal above while the popup stays open.
        cut.Find("#tbUserid").Change("");
        cut.Find(".dxbl-popup-body button").Click();

        cut.WaitForAssertion(() => Assert.Contains("user name is missing", cut.Find("#tbError").GetAttribute("value")), Wait);
        Assert.NotEmpty(cut.FindAll(".dxbl-popup"));
    }

    [Fact]
    public async Task Right_password_shows_the_calendars_and_this_weeks_appointments()
    {
        // After a good login the popup is gone, both calendars are listed in this order and Week
        // is the selected view.
        var cut = await RenderCalendarLoggedInAsync();

        Assert.Empty(cut.FindAll(".dxbl-popup"));
        Assert.Equal(["Kalender", "Projekttermine"], cut.FindAll(".dxbl-treeview-item-text").Select(n => n.TextContent));
        // Only this week's events show: next Monday's event and the one from the week before are
        // excluded.
        AssertShows(cut, ["Messe BAU", "Teambesprechung", "Statik-Abstimmung", "Baustellenbegehung Nordhafen"], ["Planungsrunde", "Jahresabschluss"]);
        Assert.Equal("Week", cut.Find(".pdm-scheduler-selector input").GetAttribute("value"));
    }

    [Fact]
    public async Task Coming_back_shows_the_calendars_and_this_weeks_appointments_without_the_popup()
    {
        // The first render leaves the login behind in the test context, so the second render must
        // load the calendars without asking again.
        await RenderCalendarLoggedInAsync();

        var cut = Render<CalendarPage>();

        cut.WaitForAssertion(() => Assert.Contains("Teambesprechung", Scheduler(cut)), Wait);
        Assert.Empty(cut.FindAll(".dxbl-popup"));
        Assert.Equal(["Kalender", "Projekttermine"], cut.FindAll(".dxbl-treeview-item-text").Select(n => n.TextContent));
    }

    [Fact]
    public async Task Day_week_and_month_views_and_next_and_previous_show_the_appointments_of_their_range()
    {
        var cut = await RenderCalendarLoggedInAsync();
        void Previous() => Click(cut, () => cut.FindAll(".pdm-date-btn")[0]);
        void Next() => Click(cut, () => cut.FindAll(".pdm-date-btn")[2]);

        // One Next from the current week shows next week alone. The two Previous steps that follow
        // pass back through the current week to the week before it.
        Next();
        AssertShows(cut, ["Planungsrunde"], ["Teambesprechung", "Messe BAU"]);
        Previous();
        Previous();
        AssertShows(cut, ["Jahresabschluss"], ["Teambesprechung", "Planungsrunde"]);

        // After Tuesday is picked, the Day view shows Tuesday's appointment and the fair, which
        // runs until Wednesday 00:00 and so still covers Tuesday. Monday's and Wednesday's
        // appointments are not shown.
        PickDate(cut, Monday.AddDays(1));
        ChooseView(cut, "Day");
        Assert.Equal("Day", cut.Find(".pdm-scheduler-selector input").GetAttribute("value"));
        AssertShows(cut, ["Statik-Abstimmung", "Messe BAU"], ["Teambesprechung", "Baustellenbegehung Nordhafen"]);
        // Next in the Day view moves one day. Wednesday drops the fair because it ends exactly at
        // Wednesday 00:00.
        Next();
        AssertShows(cut, ["Baustellenbegehung Nordhafen"], ["Statik-Abstimmung", "Messe BAU"]);

        ChooseView(cut, "Month");
        // The month view shows the month of Wednesday, the day now selected. Which other events
        // fall inside that month depends on where the current week sits, so they are split at run
        // time. For example, if Monday is the 1st, then Monday and next Monday (the 8th) are
        // inside, while the Tuesday of the week before falls in the previous month and must not
        // show.
        var month = Monday.AddDays(2).StartOfMonth();
        var others = new Dictionary<string, DateTime> { ["Teambesprechung"] = Monday, ["Planungsrunde"] = Monday.AddDays(7), ["Jahresabschluss"] = Monday.AddDays(-6) };
        AssertShows(cut,
            ["Baustellenbegehung Nordhafen", .. others.Where(o => o.Value >= month && o.Value < month.AddMonths(1)).Select(o => o.Key)],
            others.Where(o => o.Value < month || o.Value >= month.AddMonths(1)).Select(o => o.Key).ToArray());

        // The Week button of the scheduler's own view switcher must set the selector back to Week.
        Click(cut, () => cut.Find(".dxbl-scheduler-view-switcher button[title='Week']"));
        cut.WaitForAssertion(() => Assert.Equal("Week", cut.Find(".pdm-scheduler-selector input").GetAttribute("value")), Wait);
    }

    [Fact]
    public async Task Picking_a_date_in_the_mini_calendar_goes_to_that_date()
    {
        var cut = await RenderCalendarLoggedInAsync();
        ChooseView(cut, "Day");
        var date = Monday.AddDays(2);

        // Picking Wednesday moves the Day view there. The date button text is checked in
        // day-and-month form, formatted in the current culture.
        PickDate(cut, date);

        cut.WaitForAssertion(() => Assert.Contains(date.ToString("dd. MMMM"), cut.Find(".pdm-date-btn-text").TextContent), Wait);
        AssertShows(cut, ["Baustellenbegehung Nordhafen"], ["Teambesprechung"]);
    }

    [Fact]
    public async Task Log_in_checks_all_calendars_and_unchecking_one_hides_its_appointments()
    {
        var cut = await RenderCalendarLoggedInAsync();
        // Finds the check box inside the tree item whose text contains the calendar name.
        IElement Box(string calendar) => cut.FindAll(".dxbl-treeview-item-content").First(n => n.TextContent.Contains(calendar)).QuerySelector("input")!;
        // Logging in leaves every calendar checked.
        cut.WaitForAssertion(() => Assert.All(cut.FindAll(".dxbl-treeview-checkbox"), box => Assert.True(box.HasAttribute("checked"))), Wait);

        // The change runs on the dispatcher like the other clicks. Unchecking the default calendar
        // leaves only the project calendar's Tuesday event in the week.
        cut.InvokeAsync(() => Box("Kalender").Change(false)).GetAwaiter().GetResult();

        AssertShows(cut, ["Statik-Abstimmung"], ["Teambesprechung", "Messe BAU"]);
        Assert.False(Box("Kalender").HasAttribute("checked"));
    }

    [Fact]
    public async Task Moving_the_mini_calendar_from_31_January_to_February_goes_to_the_last_day_of_February()
    {
        var cut = await RenderCalendarLoggedInAsync();
        ChooseView(cut, "Day");
        // Sets the mini calendar's value through its ValueChanged callback, as a pick would, to
        // the 31st of January.
        var calendar = cut.FindComponent<DevExpress.Blazor.DxCalendar<DateTime>>();
        await cut.InvokeAsync(() => calendar.Instance.ValueChanged.InvokeAsync(new DateTime(2027, 1, 31)));

        // Moving to the next month from day 31 must land on February's last day, the 28th in that
        // year, instead of failing or rolling over into March.
        Click(cut, () => cut.Find(".pdm-calendar-container .dxbl-calendar-nav-btn[aria-label='Next month']"));

        cut.WaitForAssertion(() => Assert.Contains(new DateTime(2027, 2, 28).ToString("dd. MMMM"), cut.Find(".pdm-date-btn-text").TextContent), Wait);
    }

    /// <summary>
    /// Queries the appointments API for ranges given as days counted from Monday. An event is kept
    /// when it overlaps the range. For 2 to 3 (Wednesday to Thursday), the fair ends at Wednesday
    /// 00:00, exactly the range start, so it only touches the range and stays out. For -2 to 0 the
    /// range ends at Monday 00:00, so only the fair, which started the Sunday before, overlaps it.
    /// </summary>
    [Theory]
    [InlineData(0, 7, new[] { "Messe BAU", "Teambesprechung", "Statik-Abstimmung", "Baustellenbegehung Nordhafen" })]  // crosses the start
    [InlineData(-2, 0, new[] { "Messe BAU" })]                                                                        // crosses the end
    [InlineData(2, 3, new[] { "Baustellenbegehung Nordhafen" })]                                                      // ends at the start: out
    public async Task Range_keeps_the_events_that_overlap_it(int fromDay, int toDay, string[] expected)
    {
        string url = TestServer.Url;
        // An API login and a registered calendar account on the stub must exist before the range
        // can be queried.
        Assert.True(await MailApi.WebApiLoginRestSharp("", "", url));
        Assert.True((await MailApi.WebApiAccountCreation("max.muster@dorlabex.example", "Postfach2026", url, EApiAccountType.Calendar)).Item1);

        var (gotten, events, error) = await MailApi.WebApiGetAppointmentsRange("", "", Monday.AddDays(fromDay), Monday.AddDays(toDay), url);

        Assert.True(gotten, error);
        // Both sides are sorted, so the order of the returned events is not part of the check.
        Assert.Equal(expected.Order(), events.Select(e => e.Subject).Order());
    }
}
