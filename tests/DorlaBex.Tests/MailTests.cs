/*
 * Exercises the mail area against the test server's mail service. Most tests first log in to the
 * application, render a mail page and submit the mailbox log-in popup. They then wait for a known
 * subject, because folders and grid rows arrive asynchronously after the popup closes. The helpers
 * read grid rows and the folder tree from the markup, open folders and select mails. The tests
 * check folder order, the folder active after log-in, receiver chips, HTML sanitising, the order
 * of all mails, and the pure FolderTreeBuilder.
 */
using Bunit;
using DorlaBex.Pages;
using DorlaBex.Pages.MailPages;
using DorlaBex.Shared;
using DorlaBex.Shared.Utils;
using MailServiceModels;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace DorlaBex.Tests;

/// <summary>
/// The mail jobs against the stub's mail service: mailbox max.muster@dorlabex.example (password Postfach2026),
/// folders and mails in stubs/PdmServer/data/mailfolders.json and mails.json.
/// </summary>
public class MailTests : AppTestContext
{
    /// <summary>
    /// Longer than the HR waits, since each test waits for a second log-in followed by the folder
    /// and mail fetch.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>Types the mailbox and a password into the open log-in popup and clicks its log-in button.</summary>
    private static void SubmitMailLogin<T>(IRenderedComponent<T> cut, string password) where T : IComponent
    {
        cut.Find("#tbUserid").Change("max.muster@dorlabex.example");
        cut.Find("#tbPassword").Change(password);
        cut.Find(".dxbl-popup-body button").Click();
    }

    private async Task<IRenderedComponent<Mail>> RenderMailLoggedInAsync()
    {
        await LoginAsync();
        var cut = Render<Mail>();
        SubmitMailLogin(cut, "Postfach2026");
        // This subject is in the folder that opens after log-in, so seeing it shows the log-in,
        // the folder load and the mail list have all finished.
        cut.WaitForAssertion(() => Assert.Contains("Terminbestätigung Baustellenbegehung", cut.Markup), Wait);
        return cut;
    }

    /// <summary>
    /// A row's whole text stands for its mail, so tests match subjects and senders with Contains
    /// rather than by column.
    /// </summary>
    private static string[] GridSubjects<T>(IRenderedComponent<T> cut) where T : IComponent =>
        cut.FindAll("tr.dxbl-grid-data-row").Select(row => row.TextContent).ToArray();

    /// <summary>
    /// Folder items are matched on their exact trimmed text, so the name must be spelled in full.
    /// </summary>
    private static void OpenFolder(IRenderedComponent<Mail> cut, string name) =>
        cut.FindAll(".pdm-mail-tree-list-item").First(item => item.TextContent.Trim() == name).Click();

    /// <summary>Clicks the mail's row on the renderer's dispatcher, so a render of the list still under way cannot replace it in between.</summary>
    private void SelectMail<T>(IRenderedComponent<T> cut, string subject) where T : IComponent =>
        ClickFound(() => cut.FindAll("tr.dxbl-grid-data-row").First(row => row.TextContent.Contains(subject)));

    [Fact]
    public async Task Wrong_mailbox_password_keeps_the_popup_open_with_the_services_message()
    {
        await LoginAsync();
        var cut = Render<Mail>();

        SubmitMailLogin(cut, "wrong");

        // The error field shows the mail service's own text. Because the log-in failed, the popup
        // stays open and no folders are listed.
        cut.WaitForAssertion(() => Assert.Contains("refused the user name or password", cut.Find("#tbError").GetAttribute("value")), Wait);
        Assert.NotEmpty(cut.FindAll(".dxbl-popup"));
        Assert.Empty(cut.FindAll(".pdm-mail-tree-list-item"));
    }

    [Fact]
    public async Task Right_password_shows_the_folder_tree_and_opens_the_sent_folder()
    {
        var cut = await RenderMailLoggedInAsync();

        // A closed popup and a listed folder tree together show that the mailbox log-in succeeded.
        Assert.Empty(cut.FindAll(".dxbl-popup"));
        var folders = cut.FindAll(".pdm-mail-tree-list-item").Select(f => f.TextContent.Trim()).ToList();
        Assert.Equal(["Posteingang", "Gesendete Elemente", "Entwürfe", "Gelöschte Elemente"], folders);
        // After log-in the second folder, not the first, is the active one, and the grid lists its
        // two mails.
        Assert.Contains("pdm-mail-tree-list-item-active", cut.FindAll(".pdm-mail-tree-list-item")[1].ClassName);
        var subjects = GridSubjects(cut);
        Assert.Equal(2, subjects.Length);
        Assert.Contains(subjects, s => s.Contains("Bewehrungsplan Achse 4"));
        Assert.Contains(subjects, s => s.Contains("Terminbestätigung Baustellenbegehung") && s.Contains("Max Muster"));
    }

    [Fact]
    public async Task Clicking_another_folder_lists_its_mails()
    {
        var cut = await RenderMailLoggedInAsync();

        OpenFolder(cut, "Posteingang");

        // Switching folders reloads the grid asynchronously, so the test waits for a mail that
        // only this folder holds before counting rows.
        cut.WaitForAssertion(() => Assert.Contains(GridSubjects(cut), s => s.Contains("Rückfrage Bewehrungsplan")), Wait);
        Assert.Equal(2, GridSubjects(cut).Length);
        Assert.Contains(GridSubjects(cut), s => s.Contains("Angebot Kaimauer Nordhafen"));
    }

    [Fact]
    public async Task Selecting_a_plain_text_mail_shows_its_To_and_CC_chips_and_its_text()
    {
        var cut = await RenderMailLoggedInAsync();

        SelectMail(cut, "Terminbestätigung Baustellenbegehung");

        // The first receivers block holds the To chips and the second holds the CC chips.
        var receivers = cut.FindAll(".pdm-mail-details-receivers");
        Assert.Contains("Jens Hansen", receivers[0].TextContent);
        Assert.Contains("Eva Berger", receivers[1].TextContent);
        Assert.Contains("ich bestätige die Begehung am Mittwoch um 13 Uhr.", cut.Find(".pdm-mail-details-content-body").TextContent);
    }

    [Fact]
    public async Task A_html_mail_is_shown_sanitised_without_its_script()
    {
        var cut = await RenderMailLoggedInAsync();
        OpenFolder(cut, "Posteingang");
        // The mail must be in the grid before SelectMail looks for its row.
        cut.WaitForAssertion(() => Assert.Contains(GridSubjects(cut), s => s.Contains("Angebot Kaimauer Nordhafen")), Wait);

        SelectMail(cut, "Angebot Kaimauer Nordhafen");

        // InnerHtml keeps the markup, so the checks see which parts survived: formatting tags
        // stay, while script elements and onerror attributes are removed.
        var body = cut.Find(".pdm-mail-details-content-body").InnerHtml;
        Assert.Contains("<b>Angebot</b>", body);
        Assert.DoesNotContain("<script", body);
        Assert.DoesNotContain("onerror", body);
    }

    [Fact]
    public async Task Inbox_lists_all_mails_of_the_account_newest_first()
    {
        await LoginAsync();
        // Inbox lists the mails of every folder in one grid after the same popup log-in, five in
        // this data.
        var cut = Render<Inbox>();

        SubmitMailLogin(cut, "Postfach2026");

        cut.WaitForAssertion(() => Assert.Equal(5, GridSubjects(cut).Length), Wait);
        var subjects = GridSubjects(cut);
        string[] newestFirst = ["Bewehrungsplan Achse 4", "Terminbestätigung Baustellenbegehung", "Rückfrage Bewehrungsplan", "Lageplan Nordhafen", "Angebot Kaimauer Nordhafen"];
        // Zip pairs each expected subject with the row at the same position, so this checks the
        // order as well as each row's subject.
        Assert.All(newestFirst.Zip(subjects), pair => Assert.Contains(pair.First, pair.Second));
    }

    [Fact]
    public async Task Mail_login_page_shows_the_folders_in_the_accordion()
    {
        await LoginAsync();
        var cut = Render<DorlaBex.Pages.MailPages.Login>();

        SubmitMailLogin(cut, "Postfach2026");

        cut.WaitForAssertion(() => Assert.Contains("Gesendete Elemente", cut.Markup), Wait);
        // The page prints its log-in flag in its markup, which gives a direct check that the flag
        // was set.
        Assert.Contains("bMaillogin is: True", cut.Markup);
        Assert.Contains("Posteingang", cut.Markup);
        Assert.Empty(cut.FindAll(".dxbl-popup"));
    }

    [Fact]
    public void Folder_tree_nests_folders_under_their_parents_and_drops_orphans()
    {
        // A child comes before its parent in the input, so the builder has to link folders
        // regardless of input order.
        var tree = FolderTreeBuilder.BuildTree(
        [
            new MailServiceFolderBase { Id = "sub", Name = "Projekte", ParentId = "inbox" },
            new MailServiceFolderBase { Id = "inbox", Name = "Posteingang", ParentId = "" },
            new MailServiceFolderBase { Id = "deep", Name = "Nordhafen", ParentId = "sub" },
            new MailServiceFolderBase { Id = "sent", Name = "Gesendete Elemente", ParentId = null },
            new MailServiceFolderBase { Id = "orphan", Name = "Verwaist", ParentId = "gone" },
        ]);

        // An empty ParentId and a null ParentId both make a root, and roots keep their input
        // order. A folder whose ParentId matches no folder is dropped instead of becoming a root.
        Assert.Equal(["inbox", "sent"], tree.Select(f => f.Id));
        // The chain is inbox, then its one subfolder, then that folder's one subfolder, so nesting
        // works two levels deep.
        Assert.Equal("Nordhafen", Assert.Single(Assert.Single(tree[0].SubFolders).SubFolders).Name);
        Assert.Empty(tree[1].SubFolders);
    }
}
