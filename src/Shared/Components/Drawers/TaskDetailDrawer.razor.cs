/*
 * Renders a Blazor drawer for one task, where the user can change its status, copy a link to it,
 * open an edit drawer, delete it and post comments. BuildRenderTree builds the whole UI by hand: a
 * DrawerLayout gets a header fragment and a body fragment. The header holds the headline, the
 * deadline chip, the link button, the status dropdown and the action menu. The body holds cards
 * for the description, attachments, details and comments. Status picks and comments change
 * SelectedEntry in place; accepting, cancelling and removing go to callbacks that the parent
 * supplies. _isMenuVisible and CommentText are the local state that the status menu and the
 * comment box bind to.
 */
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Layouts;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Models.Tasks;
using DorlaBex.Shared.Services;
using DorlaBex.Dalrevo;

namespace DorlaBex.Shared.Components.Drawers;

/// <summary>
/// The component has no markup template, so everything it shows comes from the BuildRenderTree
/// override below.
/// </summary>
public class TaskDetailDrawer : ComponentBase {
    /// <summary>
    /// The drawer reads and changes this instance directly (Status, Comments), so the parent
    /// holding the same object sees those changes without a copy step.
    /// </summary>
    [Parameter]
    public required TaskEntry SelectedEntry { get; set; }

    /// <summary>
    /// Invoked after a status is picked from the status menu, and also handed on to the edit drawer
    /// as its accept callback.
    /// </summary>
    [Parameter]
    public EventCallback OnAccept { get; set; }

    /// <summary>
    /// Never invoked in this component; it is only handed on to the edit drawer.
    /// </summary>
    [Parameter]
    public EventCallback OnCancel { get; set; }

    /// <summary>
    /// Invoked by the Delete item of the action menu.
    /// </summary>
    [Parameter]
    public EventCallback OnRemove { get; set; }

    /// <summary>
    /// Rebuilt on every render, so the Edit and Delete items always point at the current callbacks;
    /// Delete is marked Destructive for the menu's styling.
    /// </summary>
    private List<MenuItem> GenerateMenuItems() {
        var menuItems = new List<MenuItem> {
            new MenuItem {
                OnClick = OnOpenEditDrawer,
                Title = "Edit",
                Icon = "pencil"
            },
            new MenuItem {
                OnClick = () => OnRemove.InvokeAsync(),
                Title = "Delete",
                Icon = "trash",
                Type = EMenuItemType.Destructive
            }
        };

        return menuItems;
    }

    /// <summary>
    /// The lambdas capture each status value separately, and SelectedEntry.Status is set before
    /// OnAccept runs, so the parent's handler already sees the new status.
    /// </summary>
    private List<MenuItem> GenerateStatusMenu()
    {
        var menuItems = new List<MenuItem>();

        // One entry per ETaskStatus value, in enum declaration order. Titles use the raw enum
        // name, not the Localizer text shown on the status button. Every entry sets its status
        // and invokes the same OnAccept.
        menuItems.AddRange(Enum.GetValues(typeof(ETaskStatus))
            .Cast<ETaskStatus>()
            .Select(status => new MenuItem {
                OnClick = () => { SelectedEntry.Status = status; OnAccept.InvokeAsync(); },
                Title = $"{status}",
            }));

        return menuItems;
    }

    /// <summary>
    /// The visibility flag is set and a render is requested before the JS call, so the Menu is
    /// given IsVisible true when the script function "openMenu" is asked to open the element with
    /// this instance's _id.
    /// </summary>
    private async void OnOpenMenu() {
        _isMenuVisible = true;

        StateHasChanged();

        await JsRuntime.InvokeVoidAsync("openMenu", _id);
    }

    /// <summary>
    /// Runs the script function "copyToClipboard" with a fixed first argument and the task Id as a
    /// string, then reads back a bool; only a true result publishes an Info alert, so a failed copy
    /// stays silent.
    /// </summary>
    public async void CopyToClipboard() {
        var wasCopied = await JsRuntime.InvokeAsync<bool>("copyToClipboard", "after-projects", SelectedEntry.Id.ToString());

        if (wasCopied) {
            AlertService.AlertSubject.Next(
                new Alert {
                    Message = "Task-Link was copied", 
                    Type = Enums.EAlertType.Info
                }
            );
        }
    }

    /// <summary>
    /// Only Enter with non-empty text submits; every other key is ignored. The text box binds
    /// OnInput, so CommentText already holds what was typed when the key arrives.
    /// </summary>
    private void OnKeyDown(KeyboardEventArgs e) {
        if (e.Key == "Enter" && !string.IsNullOrEmpty(CommentText))
            OnAddComment();
    }

    /// <summary>
    /// Adds whatever CommentText holds; the empty-text check lives in its callers (OnKeyDown and
    /// the send button's Enabled flag). The entry carries the current username, local time and an
    /// empty answer list.
    /// </summary>
    public void OnAddComment() {
        SelectedEntry.Comments.Add(new() {
            Comment = CommentText,
            User = AccountService.User.Username,
            CreatedAt = DateTime.Now,
            Answers = [],
        });

        // Clearing the field before the render empties the text box and disables the send button
        // again.
        CommentText = "";

        // The new comment has the latest timestamp, so it moves to the top. For example, existing
        // comments at 09:00 and 10:00 plus a new one at 10:05 end up ordered 10:05, 10:00, 09:00.
        SortCommentsByDate();

        // Requests a render so the reordered list and the cleared box appear.
        StateHasChanged();
    }

    /// <summary>
    /// Appends a reply under the given comment using AnswerText. Unlike OnAddComment, it does not
    /// clear the text, re-sort or request a render.
    /// </summary>
    public void OnAddAnswer(TaskComment comment) {
        comment.Answers.Add(new() {
            Comment = AnswerText,
            User = AccountService.User.Username,
            CreatedAt = DateTime.Now,
            Answers = [],
        });
    }

    /// <summary>
    /// OrderByDescending is stable, so comments with equal timestamps keep their insertion order.
    /// The entry is given a new List instance, so any other holder of the old list reference won't
    /// see comments added later.
    /// </summary>
    private void SortCommentsByDate() {
        SelectedEntry.Comments = SelectedEntry.Comments.OrderByDescending(c => c.CreatedAt).ToList();
    }

    /// <summary>
    /// Publishes a request on DrawerSubject to show TasksAddDrawer in edit mode. The same
    /// SelectedEntry instance and this drawer's own OnAccept and OnCancel are passed along, so the
    /// edit results reach the parent's handlers.
    /// </summary>
    public void OnOpenEditDrawer() {
        DrawerService.DrawerSubject.Next(new DrawerOptions {
            Component = typeof(TasksAddDrawer),
            Parameters = new Dictionary<string, object?> {
                { 
                    nameof(TasksAddDrawer.SelectedEntry),
                    SelectedEntry 
                },
                { 
                    nameof(TasksAddDrawer.OnAccept), 
                    EventCallback.Factory.Create(this, OnAccept)
                },
                { 
                    nameof(TasksAddDrawer.OnCancel), 
                    EventCallback.Factory.Create(this, OnCancel)
                },
                { nameof(TasksAddDrawer.IsEdit), true }
            }
        });
    }

    /// <summary>
    /// Sequence numbers are fixed per call site and must stay unique and unchanged, because
    /// Blazor's diff matches frames by them. Reusing a number or numbering at runtime would
    /// mismatch elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<DrawerLayout>(0);
        builder.AddComponentParameter(1, "IsClosable", false);
        builder.AddAttribute(2, "DrawerHeader", (RenderFragment)(header => {
            header.OpenElement(3, "div");
            header.AddAttribute(4, "class", "pdm-task-detail-header");

            header.OpenElement(5, "div");
            header.AddAttribute(6, "class", "pdm-task-detail-title");
            header.AddContent(7, SelectedEntry.Headline);
            // The deadline chip appears only when a due date is set; the format is two-digit day,
            // two-digit month and four-digit year, separated by dots.
            if (SelectedEntry.DueDateAt.HasValue) {
                header.OpenComponent<Chip>(8);
                header.AddComponentParameter(9, "Color", EColor.Danger);
                header.AddAttribute(10, "ChipBody", (RenderFragment)(chip => {
                    chip.AddMarkupContent(11, "Deadline: ");
                    chip.AddContent(12, SelectedEntry.DueDateAt?.ToString("dd.MM.yyyy"));
                }));
                header.CloseComponent();
            }
            header.CloseElement();
            header.AddMarkupContent(13, "\n");

            header.OpenElement(14, "div");
            header.AddAttribute(15, "class", "pdm-task-detail-actions");

            header.OpenComponent<DxButton>(16);
            // CopyToClipboard is wrapped as a click callback; the mouse event argument is dropped.
            header.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CopyToClipboard));
            header.AddComponentParameter(18, "CssClass", "pdm-filter-btn");
            header.AddComponentParameter(19, "IconCssClass", "ph-thin ph-link pdm-filter-btn-icon");
            header.AddComponentParameter(20, "RenderStyle", ButtonRenderStyle.Info);
            header.CloseComponent();
            header.AddMarkupContent(21, "\n");

            header.OpenElement(22, "div");
            header.AddAttribute(23, "class", "pdm-menu-wrapper");
            header.OpenComponent<DxButton>(24);
            header.AddComponentParameter(25, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnOpenMenu));
            header.AddComponentParameter(26, "IconCssClass", "ph-thin ph-caret-down");
            header.AddComponentParameter(27, "IconPosition", ButtonIconPosition.BeforeText);
            header.AddComponentParameter(28, "RenderStyle", ButtonRenderStyle.Secondary);
            // The button text is looked up in Localizer by the enum name of the current status, so
            // it changes once a status pick causes a re-render.
            header.AddComponentParameter(29, "Text", Localizer[SelectedEntry.Status.ToString()].Value);
            header.CloseComponent();
            header.AddMarkupContent(30, "\n");

            // The Menu receives _id so the openMenu script call can find it. IsVisibleChanged
            // writes back into _isMenuVisible, which keeps the flag in step when the menu closes
            // itself.
            header.OpenComponent<Menu>(31);
            header.AddComponentParameter(32, "Id", _id);
            header.AddComponentParameter(33, "Items", GenerateStatusMenu());
            header.AddComponentParameter(34, "IsVisible", _isMenuVisible);
            header.AddComponentParameter(35, "IsVisibleChanged", EventCallback.Factory.Create<bool>(this, value => _isMenuVisible = value));
            header.CloseComponent();
            header.CloseElement();
            header.AddMarkupContent(36, "\n");

            // The toggler shows the Edit and Delete items built by GenerateMenuItems.
            header.OpenComponent<MenuToggler>(37);
            header.AddComponentParameter(38, "MenuItems", GenerateMenuItems());
            header.CloseComponent();

            header.CloseElement();
            header.CloseElement();
        }));
        builder.AddAttribute(39, "DrawerBody", (RenderFragment)(body => {
            body.OpenElement(40, "div");
            body.AddAttribute(41, "class", "pdm-row gap-4 align-items-start mb-4");

            body.OpenElement(42, "div");
            body.AddAttribute(43, "class", "pdm-col w-100 gap-4");

            body.OpenComponent<Card>(44);
            body.AddComponentParameter(45, "CardHeight", "auto");
            body.AddAttribute(46, "CardTitle", (RenderFragment)(title => {
                title.OpenElement(47, "div");
                title.AddAttribute(48, "class", "d-flex justify-content-between p-3");
                title.AddContent(49, Localizer["Description"].Value);
                title.AddMarkupContent(50, "\n<i class=\"ph-thin ph-pencil\"></i>");
                title.CloseElement();
            }));
            body.AddAttribute(51, "CardBody", (RenderFragment)(card => {
                card.OpenElement(52, "div");
                card.AddAttribute(53, "class", "p-3 pt-0");
                card.AddContent(54, SelectedEntry.Description);
                card.CloseElement();
            }));
            body.CloseComponent();
            body.AddMarkupContent(55, "\n");

            body.OpenComponent<Card>(56);
            body.AddComponentParameter(57, "CardHeight", "auto");
            body.AddAttribute(58, "CardTitle", (RenderFragment)(title => {
                title.OpenElement(59, "div");
                title.AddAttribute(60, "class", "d-flex justify-content-between p-3");
                title.AddContent(61, Localizer["Attachments"].Value);
                title.AddMarkupContent(62, "\n<i class=\"ph-thin ph-plus\"></i>");
                title.CloseElement();
            }));
            body.AddAttribute(63, "CardBody", (RenderFragment)(card => {
                // With zero files, the localized NoAttachments text is shown; otherwise a
                // container div is written as raw markup.
                if (SelectedEntry.Files.Count <= 0) {
                    card.AddContent(64, Localizer["NoAttachments"].Value);
                } else {
                    card.AddMarkupContent(65, "<div class=\"pdm-task-attachments\"></div>");
                }
            }));
            body.CloseComponent();
            body.CloseElement();
            body.AddMarkupContent(66, "\n");

            body.OpenElement(67, "div");
            body.AddAttribute(68, "class", "pdm-col w-100");
            body.OpenComponent<Card>(69);
            body.AddComponentParameter(70, "CardHeight", "auto");
            body.AddAttribute(71, "CardTitle", (RenderFragment)(title => {
                title.OpenElement(72, "div");
                title.AddAttribute(73, "class", "p-3");
                title.AddContent(74, Localizer["Details"].Value);
                title.CloseElement();
            }));
            body.AddAttribute(75, "CardBody", (RenderFragment)(card => {
                card.OpenElement(76, "div");
                card.AddAttribute(77, "class", "pdm-task-detail-container p-3 pt-0");

                card.OpenElement(78, "div");
                card.AddAttribute(79, "class", "pdm-task-detail");
                card.OpenElement(80, "div");
                card.AddAttribute(81, "class", "pdm-task-detail-title");
                card.AddContent(82, Localizer["Customer"].Value);
                card.CloseElement();
                card.AddMarkupContent(83, "\n");
                card.AddContent(84, SelectedEntry.Company.Name);
                card.CloseElement();
                card.AddMarkupContent(85, "\n");

                card.OpenElement(86, "div");
                card.AddAttribute(87, "class", "pdm-task-detail");
                card.OpenElement(88, "div");
                card.AddAttribute(89, "class", "pdm-task-detail-title");
                card.AddContent(90, Localizer["Project"].Value);
                card.CloseElement();
                card.AddMarkupContent(91, "\n");
                card.AddContent(92, SelectedEntry.Project.Name);
                card.CloseElement();
                card.AddMarkupContent(93, "\n");

                card.OpenElement(94, "div");
                card.AddAttribute(95, "class", "pdm-task-detail");
                card.OpenElement(96, "div");
                card.AddAttribute(97, "class", "pdm-task-detail-title");
                card.AddContent(98, Localizer["AssignedTo"].Value);
                card.CloseElement();
                // Without an assignee, only the row title is shown. With one, the avatar shows the
                // first two characters of the name, followed by the full name.
                if (SelectedEntry.AssignedTo != null) {
                    card.OpenElement(99, "div");
                    card.AddAttribute(100, "class", "pdm-user");
                    card.OpenElement(101, "div");
                    card.AddAttribute(102, "class", "pdm-user-avatar");
                    card.AddContent(103, SelectedEntry.AssignedTo.Substring(0, 2));
                    card.CloseElement();
                    card.AddMarkupContent(104, "\n");
                    card.OpenElement(105, "div");
                    card.AddAttribute(106, "class", "pdm-user-info");
                    card.OpenElement(107, "div");
                    card.AddAttribute(108, "class", "pdm-user-name");
                    card.AddContent(109, SelectedEntry.AssignedTo);
                    card.CloseElement();
                    card.CloseElement();
                    card.CloseElement();
                }
                card.CloseElement();
                card.AddMarkupContent(110, "\n");

                card.OpenElement(111, "div");
                card.AddAttribute(112, "class", "pdm-task-detail");
                card.OpenElement(113, "div");
                card.AddAttribute(114, "class", "pdm-task-detail-title");
                card.AddContent(115, Localizer["Priority"].Value);
                card.CloseElement();
                card.AddMarkupContent(116, "\n");
                // The priority is passed as content to a default-coloured chip, unlike the
                // deadline chip, which uses Danger.
                card.OpenComponent<Chip>(117);
                card.AddAttribute(118, "ChipBody", (RenderFragment)(chip => {
                    chip.AddContent(119, SelectedEntry.Priority);
                }));
                card.CloseComponent();
                card.CloseElement();
                card.AddMarkupContent(120, "\n");

                card.OpenElement(121, "div");
                card.AddAttribute(122, "class", "pdm-task-detail");
                card.OpenElement(123, "div");
                card.AddAttribute(124, "class", "pdm-task-detail-title");
                card.AddContent(125, Localizer["AssignedBy"].Value);
                card.CloseElement();
                card.AddMarkupContent(126, "\n");
                card.OpenElement(127, "div");
                card.AddAttribute(128, "class", "pdm-user");
                card.OpenElement(129, "div");
                card.AddAttribute(130, "class", "pdm-user-avatar");
                // AssignedBy is not null-checked here; up to its first two characters are taken
                // for the avatar (a new task has none).
                card.AddContent(131, SelectedEntry.AssignedBy[..Math.Min(2, SelectedEntry.AssignedBy.Length)]);
                card.CloseElement();
                card.AddMarkupContent(132, "\n");
                card.OpenElement(133, "div");
                card.AddAttribute(134, "class", "pdm-user-info");
                card.OpenElement(135, "div");
                card.AddAttribute(136, "class", "pdm-user-name");
                card.AddContent(137, SelectedEntry.AssignedBy);
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.CloseElement();
                card.AddMarkupContent(138, "\n<hr>\n");

                card.OpenElement(139, "div");
                card.AddAttribute(140, "class", "pdm-task-last-changed");
                card.AddMarkupContent(141, "<i class=\"ph-thin ph-pencil\"></i>\n");
                card.AddContent(142, Localizer["LastChangedAt"].Value);
                card.AddMarkupContent(143, "\n");
                // Uses the same day.month.year format as the deadline chip.
                card.AddContent(144, SelectedEntry.LastChangedAt.ToString("dd.MM.yyyy"));
                card.CloseElement();

                card.CloseElement();
            }));
            body.CloseComponent();
            body.CloseElement();

            body.CloseElement();
            body.AddMarkupContent(145, "\n");

            body.OpenComponent<Card>(146);
            body.AddComponentParameter(147, "CardHeight", "auto");
            body.AddAttribute(148, "CardTitle", (RenderFragment)(title => {
                title.OpenElement(149, "div");
                title.AddAttribute(150, "class", "p-3");
                title.AddContent(151, Localizer["Comments"].Value);
                title.CloseElement();
            }));
            body.AddAttribute(152, "CardBody", (RenderFragment)(card => {
                card.OpenElement(153, "div");
                card.AddAttribute(154, "class", "pdm-user p-3");
                card.OpenElement(155, "div");
                card.AddAttribute(156, "class", "pdm-user-avatar");
                // Initials appear only when a user is signed in; otherwise the avatar div is left
                // empty.
                if (AccountService.User != null) {
                    card.AddContent(157, AccountService.User.Username.Substring(0, 2));
                }
                card.CloseElement();
                card.AddMarkupContent(158, "\n");

                card.OpenElement(159, "div");
                card.AddAttribute(160, "class", "pdm-user-info w-100");
                // Text, TextChanged and TextExpression together make a two-way binding to
                // CommentText. OnInput mode updates the field on every keystroke, and each update
                // re-renders, which toggles the send button.
                card.OpenComponent<DxTextBox>(161);
                card.AddComponentParameter(162, "BindValueMode", BindValueMode.OnInput);
                card.AddComponentParameter(163, "CssClass", "pdm-form-item");
                card.AddComponentParameter(164, "NullText", Localizer["AddComment"].Value);
                // Passed through as the keydown handler, so Enter submits just as the send button
                // does.
                card.AddComponentParameter(165, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDown));
                card.AddComponentParameter(166, "Text", CommentText);
                card.AddComponentParameter(167, "TextChanged", EventCallback.Factory.Create<string>(this, value => CommentText = value));
                card.AddComponentParameter(168, "TextExpression", (Expression<Func<string>>)(() => CommentText));
                card.AddAttribute(169, "Buttons", (RenderFragment)(buttons => {
                    buttons.OpenComponent<DxEditorButton>(170);
                    buttons.AddComponentParameter(171, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnAddComment));
                    buttons.AddComponentParameter(172, "CssClass", "pdm-search-btn");
                    // IsNullOrEmpty treats whitespace-only text as content, so "  " enables the
                    // button and can be posted.
                    buttons.AddComponentParameter(173, "Enabled", !string.IsNullOrEmpty(CommentText));
                    buttons.AddComponentParameter(174, "IconCssClass", "ph-thin ph-paper-plane-right");
                    buttons.AddComponentParameter(175, "Tooltip", "Add Comment");
                    buttons.CloseComponent();
                }));
                card.CloseComponent();
                card.CloseElement();

                card.CloseElement();
                card.AddMarkupContent(176, "\n<hr>");

                // Comments are listed in list order, which is newest first after any add. Each one
                // shows initials, author, time as day.month.year hour:minute, and the text. The
                // loop reuses the same sequence numbers on each pass and sets no key, so the diff
                // matches comments by position.
                foreach (var comment in SelectedEntry.Comments) {
                    card.OpenElement(177, "div");
                    card.AddAttribute(178, "class", "pdm-task-comment d-flex flex-column gap-2 p-3 pt-0");
                    card.OpenElement(179, "div");
                    card.AddAttribute(180, "class", "pdm-user align-items-start");
                    card.OpenElement(181, "div");
                    card.AddAttribute(182, "class", "pdm-user-avatar");
                    card.AddContent(183, comment.User.Substring(0, 2));
                    card.CloseElement();
                    card.AddMarkupContent(184, "\n");
                    card.OpenElement(185, "div");
                    card.AddAttribute(186, "class", "pdm-user-info d-flex flex-column gap-2");
                    card.OpenElement(187, "div");
                    card.AddAttribute(188, "class", "d-flex align-items-end gap-2");
                    card.OpenElement(189, "div");
                    card.AddAttribute(190, "class", "pdm-user-name pdm-comment-user");
                    card.AddContent(191, comment.User);
                    card.CloseElement();
                    card.AddMarkupContent(192, "\n");
                    card.OpenElement(193, "div");
                    card.AddAttribute(194, "class", "pdm-comment-time");
                    card.AddContent(195, comment.CreatedAt.ToString("dd.MM.yyyy HH:mm"));
                    card.CloseElement();
                    card.CloseElement();
                    card.AddMarkupContent(196, "\n");
                    card.AddContent(197, comment.Comment);
                    card.CloseElement();
                    card.CloseElement();
                    card.CloseElement();
                }
            }));
            body.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// DrawerService takes the edit-drawer request, AccountService supplies the username for
    /// comments and avatars, AlertService shows the copy notice, and JsRuntime runs openMenu and
    /// copyToClipboard.
    /// </summary>
    [Inject]
    public DrawerService DrawerService { get; set; } = default!;

    [Inject]
    public IAccountService AccountService { get; set; } = default!;

    [Inject]
    public IAlertService AlertService { get; set; } = default!;

    [Inject]
    public IJSRuntime JsRuntime { get; set; } = default!;

    /// <summary>
    /// Looked up by plain keys and by status enum names.
    /// </summary>
    [Inject]
    IStringLocalizer<Resource> Localizer { get; set; } = default!;

    /// <summary>
    /// Bound to the Menu's IsVisible; set by OnOpenMenu and reset through IsVisibleChanged.
    /// </summary>
    private bool _isMenuVisible = false;

    /// <summary>
    /// Bound to the comment text box; OnAddComment reads it and then clears it.
    /// </summary>
    public string CommentText = string.Empty;
    /// <summary>
    /// Read only by OnAddAnswer; nothing in this component writes it.
    /// </summary>
    public string AnswerText = string.Empty;

    /// <summary>
    /// A new GUID for each component instance, so every open drawer's status menu has a distinct id
    /// for the script calls.
    /// </summary>
    private string _id = Guid.NewGuid().ToString();
}
