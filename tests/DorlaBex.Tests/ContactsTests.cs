/*
 * Tests the contacts pages with bUnit against the stub server. Each test logs in, navigates to a
 * contacts route and renders the Contacts page, which picks its list or tab from that route.
 * Elements are searched afresh in the markup and clicked through ClickFound, because list loads
 * and tab switches render the page again after a click. Some tests sleep past a fixed delay the
 * list keeps before it takes a new focus. One test renders the person tab component on its own
 * from a hand-built ContactTab, without the page around it.
 */
using AngleSharp.Dom;
using Bunit;
using Bunit.Rendering;
using DorlaBex.Pages;
using DorlaBex.Pages.ContactPages;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Models.Tabs;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorlaBex.Tests;

public class ContactsTests : AppTestContext
{
    /// <summary>
    /// Upper bound for each retry loop in this class.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

    public ContactsTests()
    {
        // GeocodingService reads "GeocodingUrl"; the test configuration gets it pointed at the stub server.
        Services.GetRequiredService<IConfiguration>()["GeocodingUrl"] = TestServer.Url + "/geocoding/";
    }

    /// <summary>
    /// Navigates before rendering, so the page reads the target route on its very first render.
    /// </summary>
    private async Task<IRenderedComponent<Contacts>> OpenContactsAsync(string path)
    {
        await LoginAsync();
        Services.GetRequiredService<NavigationManager>().NavigateTo(path);
        return Render<Contacts>();
    }

    /// <summary>
    /// Returns the first table row whose text contains the given text. It throws when no row
    /// matches, which WaitForAssertion treats as not yet done.
    /// </summary>
    private static IElement Row<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("tr").First(r => r.TextContent.Contains(text));

    /// <summary>Clicks the element found afresh, again when a late re-render replaced it in between.</summary>
    private void Click(Func<IElement> find) => ClickFound(find);

    /// <summary>
    /// Finds a tab header by a part of its text and clicks it through ClickFound.
    /// </summary>
    private void ClickTab<T>(IRenderedComponent<T> cut, string text) where T : IComponent =>
        Click(() => cut.FindAll(".dxbl-tabs-item").First(t => t.TextContent.Contains(text)));

    [Fact]
    public async Task Contacts_opens_on_the_overview_tab_with_its_sub_navigation()
    {
        var cut = await OpenContactsAsync("contacts");

        Assert.Contains("Home", cut.Markup);
        Assert.Contains("pdm-search-field", cut.Markup);
        var links = cut.FindAll("a.pdm-subnavigation-list-item").Select(a => a.GetAttribute("href")).ToList();
        // The sub-navigation links are relative routes in this fixed order, with the overview
        // first.
        Assert.Equal(["contacts", "contacts/all-contacts", "contacts/customer-overview", "contacts/favourites", "contacts/last-searched"], links);
    }

    [Theory]
    [InlineData("contacts/all-contacts")]
    [InlineData("contacts/customer-overview")]
    [InlineData("contacts/favourites")]
    [InlineData("contacts/last-searched")]
    [InlineData("contacts/all-contacts?view=list#top")]   // query and fragment are not part of the route
    public async Task Each_list_of_the_sub_navigation_shows_the_stubs_contacts(string path)
    {
        // The stub serves the same contacts to every list, so each route must show the same names
        // and the country column.
        var cut = await OpenContactsAsync(path);

        cut.WaitForAssertion(() =>
        {
            Assert.Contains("Brenner", cut.Markup);
            Assert.Contains("Hochbau Kessler GmbH", cut.Markup);
            Assert.Contains("Österreich", cut.Markup);
        }, Wait);
    }

    [Fact]
    public async Task Focusing_a_contact_shows_its_phones_econtacts_projects_and_location()
    {
        var cut = await OpenContactsAsync("contacts/all-contacts");
        // The first row gets the focus once the list is in; the list then still waits 1.5 s.
        cut.WaitForAssertion(() => Assert.Contains("+49 2723 12345", cut.Markup), Wait);
        // Sleeps a little longer than the list's 1.5 s wait, so the click below lands after it.
        Thread.Sleep(1600);

        // Focusing another row replaces the first contact's phone numbers with this contact's.
        Click(() => Row(cut, "Hochbau Kessler GmbH"));

        cut.WaitForAssertion(() => Assert.Contains("+49 2972 9870-0", cut.Markup), Wait);
        Assert.DoesNotContain("+49 2723 12345", cut.Markup);
        ClickTab(cut, "E-Mail und Webseite");
        cut.WaitForAssertion(() => Assert.Contains("info@kessler-hochbau.example", cut.Markup), Wait);
        ClickTab(cut, "Projekte");
        cut.WaitForAssertion(() => Assert.Contains("Neubau Kita Altenhundem", cut.Markup), Wait);
        // The projects tab lists only the focused contact's projects.
        Assert.DoesNotContain("Sanierung Rathaus Lennestadt", cut.Markup);
        ClickTab(cut, "Karte");
        // The coordinate text follows the culture's decimal separator, so either a dot or a comma
        // matches. The map's point list uses dots and is coloured blue.
        cut.WaitForAssertion(() => Assert.Matches(@"Breitengrad: 51[.,]15680892150483, Längengrad: 8[.,]292354745368389", cut.Markup), Wait);
        var point = cut.Find(".leaflet-stand-in-points li");
        Assert.Equal("51.15680892150483, 8.292354745368389", point.TextContent);
        Assert.Equal("color:blue", point.GetAttribute("style"));
    }

    [Fact]
    public async Task An_address_the_geocoder_does_not_know_is_reported_as_not_found()
    {
        var cut = await OpenContactsAsync("contacts/customer-overview");
        cut.WaitForAssertion(() => Assert.Contains("+49 2723 12345", cut.Markup), Wait);
        Thread.Sleep(1600);

        // This contact's address is unknown to the stub's geocoder.
        Click(() => Row(cut, "Weber"));
        ClickTab(cut, "Karte");

        // The visible tab content is the one without a style attribute. It must show the not-found
        // heading, no coordinates and no point on the map.
        cut.WaitForAssertion(() => Assert.Contains("Adresse 'Feldweg 1, 99999 Nirgendwo' nicht gefunden", cut.Find(".dxbl-tabs-content:not([style]) h5").TextContent), Wait);
        Assert.DoesNotContain("Breitengrad", cut.Markup);
        Assert.Empty(cut.FindAll(".leaflet-stand-in-points li"));
    }

    [Fact]
    public async Task A_row_of_last_searched_opens_a_person_tab()
    {
        var cut = await OpenContactsAsync("contacts/last-searched");
        // Row throws until the list is in, so this wait ends as soon as the row exists.
        cut.WaitForAssertion(() => Row(cut, "Gruber"), Wait);

        Click(() => Row(cut, "Gruber"));

        // A last-searched row opens a tab titled with the first name and the surname in brackets.
        // Its content shows that name once the tab is selected.
        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".dxbl-tabs-item"), t => t.TextContent.Contains("Maria (Gruber)")));
        ClickTab(cut, "Maria (Gruber)");
        cut.WaitForAssertion(() => Assert.Contains("Maria (Gruber)", cut.Find(".pdm-user-name").TextContent));
    }

    [Fact]
    public void The_person_tab_shows_profile_assigned_projects_map_and_meeting_notes()
    {
        // The tab is built by hand and the component is rendered alone. The avatar shows the first
        // two letters of the name.
        var tab = new ContactTab { Name = "Anna (Brenner)", Type = EContactTabType.Person };
        var cut = Render<ContactPerson>(p => p.Add(x => x.Tab, tab));
        IElement Item(int i) => cut.FindAll(".pdm-subnavigation-list-item")[i];

        Assert.Equal("An", cut.Find(".pdm-user-avatar").TextContent.Trim());
        Assert.Contains("Anna (Brenner)", cut.Find(".pdm-user-name").TextContent);

        // Sub-navigation items 1 to 3 are projects, map and meeting notes. This person has no
        // assigned projects, so the empty message shows.
        Item(1).Click();
        Assert.Contains("Es konnten keine Projekte gefunden werden.", cut.Markup);

        Item(2).Click();
        cut.WaitForAssertion(() => Assert.Contains("51.0996233841715, 8.070517801048856", cut.Find(".leaflet-stand-in-points").TextContent), Wait);
        Click(() => cut.Find(".dxbl-combobox-dropdown-btn"));
        // Picking another location in the map's combobox moves the single point to that location.
        Click(() => cut.WaitForElements(".dxbl-list-item").First(i => i.TextContent.Contains("Schmallenberg")));
        cut.WaitForAssertion(() => Assert.Equal("51.15680892150483, 8.292354745368389", cut.Find(".leaflet-stand-in-points").TextContent.Trim()), Wait);

        Item(3).Click();
        Assert.Contains("Meeting_DB 20123", cut.Markup);
    }

    [Fact]
    public async Task The_add_tab_opens_the_new_contact_form_whose_attributes_stop_at_five()
    {
        var cut = await OpenContactsAsync("contacts");

        cut.Find(".pdm-tabs-add").Click();
        ClickTab(cut, "NewContact");
        cut.WaitForElement("input[placeholder='Job field']").Input("Statik");
        // The form starts with an empty first input.
        Assert.Equal("", cut.FindAll("form input")[0].GetAttribute("value") ?? "");
        IElement Add() => cut.FindAll("button").First(b => b.TextContent.Contains("Add attribute"));
        // Five attributes can be added without the limit alert.
        for (int i = 0; i < 5; i++) Add().Click();
        Assert.DoesNotContain(Alerts, a => a.Message == "Maximale Anzahl an Attributen erreicht");

        // The sixth add raises the alert and adds no attribute, so five remove buttons stay.
        // Removing the last one leaves four.
        Add().Click();

        Assert.Contains(Alerts, a => a.Message == "Maximale Anzahl an Attributen erreicht");
        Assert.Equal(5, cut.FindAll("button").Count(b => b.TextContent.Contains("Remove attribute")));
        cut.FindAll("button").Last(b => b.TextContent.Contains("Remove attribute")).Click();
        Assert.Equal(4, cut.FindAll("button").Count(b => b.TextContent.Contains("Remove attribute")));
    }

    [Fact]
    public async Task Closing_a_tab_removes_it_and_shows_the_overview_again()
    {
        var cut = await OpenContactsAsync("contacts");
        cut.Find(".pdm-tabs-add").Click();
        Assert.Contains(cut.FindAll(".dxbl-tabs-item"), t => t.TextContent.Contains("NewContact"));

        // The close button in the page header removes the new-contact tab and disposes its
        // component, so the overview shows again.
        cut.Find(".pdm-tabs-page-header button").Click();

        Assert.DoesNotContain(cut.FindAll(".dxbl-tabs-item"), t => t.TextContent.Contains("NewContact"));
        Assert.Empty(cut.FindComponents<DorlaBex.Shared.Views.Contact.NewContact>());
    }
}
