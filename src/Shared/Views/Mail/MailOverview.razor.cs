/*
 * Renders a list of mails as a DevExpress grid and, once a row is selected, a details pane below
 * it, with the render tree built in code. A row click reaches SelectedDataItemChanged, which
 * stores the item, resets the trust flag and re-renders; BuildStackItems then adds the second
 * stack item that shows the details. The details show To and Cc recipients as chips, three action
 * icons that each clear the selection and so close the pane, and the body, whose HTML goes through
 * the sanitizer unless _isTrusted is set. Sequence numbers restart at 0 in each RenderFragment and
 * region because each has its own sequence scope.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DevExpress.Blazor;
using Ganss.Xss;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using PDMExplorer.OutlookClasses;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Enums;
using Recipient = Microsoft.Graph.Models.Recipient;

namespace DorlaBex.Shared.Views.Mail;

public class MailOverview : ComponentBase
{
    /// <summary>
    /// One sanitizer per component instance, reused for every body that is rendered.
    /// </summary>
    private HtmlSanitizer _sanitizer = new();
    /// <summary>
    /// When true the raw HTML body is rendered unsanitized; it is reset on every selection so it
    /// never carries over to another mail.
    /// </summary>
    private bool _isTrusted = false;
    /// <summary>
    /// The grid's selected row, or null when none; it decides both the split CSS class and whether
    /// the details item is rendered, and the details cast it to MailDataForView.
    /// </summary>
    private object? _selectedElement = null;

    /// <summary>
    /// Grid data; a count above 10 also switches the grid to virtual scrolling.
    /// </summary>
    [Parameter] public required List<MailDataForView> MailDataList { get; set; } = [];
    [Inject] private IStringLocalizer<Dalrevo.Resource> Localizer { get; set; } = null!;

    private string SanitizeHtml(string html)
    {
        return _sanitizer.Sanitize(html);
    }

    /// <summary>
    /// Grid callback for a changed selection; clears trust first so a newly chosen mail starts
    /// sanitized, then re-renders to show or swap the details pane.
    /// </summary>
    private void SelectedDataItemChanged(object element)
    {
        _isTrusted = false;
        _selectedElement = element;
        StateHasChanged();
    }

    /// <summary>
    /// The outer div gets the split layout class only while a mail is selected; the stack items are
    /// passed as a RenderFragment so they are rebuilt on each render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", _selectedElement == null ? "" : "pdm-split-stack-layout");
        builder.OpenComponent<DxStackLayout>(2);
        builder.AddComponentParameter(3, "Orientation", Orientation.Vertical);
        builder.AddAttribute(4, "Items", (RenderFragment)BuildStackItems);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The grid item is always present; the details item is added only when a row is selected, so
    /// clearing _selectedElement removes the pane.
    /// </summary>
    private void BuildStackItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxStackLayoutItem>(5);
        builder.AddComponentParameter(6, "Length", "100%");
        builder.AddAttribute(7, "Template", (RenderFragment)BuildMailGrid);
        builder.CloseComponent();

        if (_selectedElement != null)
        {
            builder.OpenComponent<DxStackLayoutItem>(8);
            builder.AddComponentParameter(9, "CssClass", "pdm-mail-details");
            builder.AddComponentParameter(10, "Length", "100%");
            builder.AddAttribute(11, "Template", (RenderFragment)BuildMailDetails);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Selection is two-way: SelectedDataItem is fed from _selectedElement and changes come back
    /// through the callback. With 11 mails virtual scrolling is on, with 10 it is off.
    /// </summary>
    private void BuildMailGrid(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-scrollable");
        builder.AddAttribute(2, "style", "--offset-y: 5rem");

        builder.OpenComponent<DxGrid>(3);
        builder.AddComponentParameter(4, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(5, "CssClass", "pdm-grid");
        builder.AddComponentParameter(6, "Data", MailDataList);
        builder.AddComponentParameter(7, "PageSize", 10);
        builder.AddComponentParameter(8, "SelectAllCheckboxMode", GridSelectAllCheckboxMode.Page);
        builder.AddComponentParameter(9, "SelectedDataItem", _selectedElement);
        builder.AddComponentParameter(10, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, SelectedDataItemChanged));
        builder.AddComponentParameter(11, "SkeletonRowsEnabled", (bool?)true);
        builder.AddComponentParameter(12, "VirtualScrollingEnabled", MailDataList.Count > 10);
        builder.AddAttribute(13, "Columns", (RenderFragment)BuildGridColumns);
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        // Hidden key column
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "AllowSort", (bool?)false);
        builder.AddComponentParameter(2, "FieldName", "Id");
        builder.AddComponentParameter(3, "ShowInColumnChooser", false);
        builder.AddComponentParameter(4, "Visible", false);
        builder.CloseComponent();

        // Blank caption and field name with an empty template, so every cell of this column
        // renders nothing.
        builder.OpenComponent<DxGridDataColumn>(5);
        builder.AddComponentParameter(6, "AllowSort", (bool?)false);
        builder.AddComponentParameter(7, "Caption", " ");
        builder.AddComponentParameter(8, "FieldName", " ");
        builder.AddAttribute(9, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell => { }));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(10);
        builder.AddComponentParameter(11, "AllowSort", (bool?)true);
        builder.AddComponentParameter(12, "Caption", Localizer["Subject"].Value);
        builder.AddComponentParameter(13, "FieldName", "Subject");
        builder.AddComponentParameter(14, "Width", "100%");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(15);
        builder.AddComponentParameter(16, "AllowSort", (bool?)true);
        builder.AddComponentParameter(17, "Caption", Localizer["Sender"].Value);
        builder.AddComponentParameter(18, "FieldName", "Sender");
        builder.AddComponentParameter(19, "Width", "12rem");
        // Shows only the text between the first '<' and the next '>' of the display text, e.g. "A
        // <B>" shows "B"; without angle brackets the match fails and the cell is empty.
        builder.AddAttribute(20, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
        {
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "class", "pdm-grid-data-cell");
            cell.AddContent(2, Regex.Match(context.DisplayText, "<(.*?)>").Groups[1].Value);
            cell.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(21);
        builder.AddComponentParameter(22, "AllowSort", (bool?)true);
        builder.AddComponentParameter(23, "Caption", Localizer["ReceivedDateTime"].Value);
        builder.AddComponentParameter(24, "FieldName", "ReceivedDateTime");
        builder.AddComponentParameter(25, "Width", "10rem");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(26);
        builder.AddComponentParameter(27, "AllowSort", (bool?)true);
        builder.AddComponentParameter(28, "Caption", Localizer["Vorhersage"].Value);
        builder.AddComponentParameter(29, "FieldName", "FirstPrediction");
        builder.AddComponentParameter(30, "Width", "100%");
        // Shows the label of the first non-null prediction in the order first, second, third,
        // otherwise the localized NoPrediction text. Each branch uses its own sequence numbers so
        // the diff treats them as different frames; only the first branch adds the cell CSS class.
        builder.AddAttribute(31, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
        {
            var mail = context.DataItem as MailDataForView;
            if (mail.FirstPrediction != null)
            {
                cell.OpenElement(0, "div");
                cell.AddAttribute(1, "class", "pdm-grid-data-cell");
                cell.AddContent(2, mail.FirstPrediction.Label);
                cell.CloseElement();
            }
            else if (mail.SecondPrediction != null)
            {
                cell.OpenElement(3, "div");
                cell.AddContent(4, mail.SecondPrediction.Label);
                cell.CloseElement();
            }
            else if (mail.ThirdPrediction != null)
            {
                cell.OpenElement(5, "div");
                cell.AddContent(6, mail.ThirdPrediction.Label);
                cell.CloseElement();
            }
            else
            {
                cell.AddContent(7, Localizer["NoPrediction"].Value);
            }
        }));
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(32);
        builder.AddComponentParameter(33, "AllowSort", (bool?)false);
        builder.AddComponentParameter(34, "Caption", " ");
        builder.AddComponentParameter(35, "FieldName", " ");
        builder.AddComponentParameter(36, "Width", "5rem");
        builder.AddAttribute(37, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
        {
            // Static three-dots icon markup, the same for every row.
            cell.AddMarkupContent(0, "<i class=\"ph-thin ph-dots-three-outline\"></i>");
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the header with To and Cc lines and the action icons, then the body. Every access to
    /// mail goes through ?., so if the selection is not a MailDataForView the headings still render
    /// with no chips and an empty body.
    /// </summary>
    private void BuildMailDetails(RenderTreeBuilder builder)
    {
        var mail = _selectedElement as MailDataForView;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-mail-details-container");
        builder.AddMarkupContent(2, "<hr class=\"pdm-mail-separator\">\r\n");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "pdm-mail-details-content");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "pdm-mail-details-content-header");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "pdm-mail-details-content-info");

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "pdm-mail-details-receivers");
        builder.OpenElement(11, "b");
        builder.AddContent(12, Localizer["Receivers"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(13, ":\r\n");
        // Chips are added only for a non-null list; an empty list leaves just the heading.
        if (mail?.ToRecipients != null)
        {
            AddRecipientChips(builder, 14, mail.ToRecipients, EColor.Primary);
        }
        builder.CloseElement();

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "pdm-mail-details-receivers");
        builder.OpenElement(17, "b");
        builder.AddContent(18, Localizer["CC"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(19, ":\r\n");
        if (mail?.CcRecipients != null)
        {
            AddRecipientChips(builder, 20, mail.CcRecipients, EColor.Secondary);
        }
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "pdm-mail-details-content-actions");
        // Each action uses the same helper, which differs only by icon class and localized title
        // key.
        AddMailAction(builder, 23, "ph-arrow-arc-left", "Reply");
        AddMailAction(builder, 24, "ph-arrow-bend-double-up-left", "ReplyAll");
        AddMailAction(builder, 25, "ph-arrow-arc-right", "Forward");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "pdm-mail-details-content-body");
        // HTML body wins over plain text. MarkupString inserts the string as raw markup, which is
        // why it is sanitized unless trusted; the plain-text branch uses AddContent and is
        // therefore HTML-escaped.
        if (mail?.HtmlBody != null)
        {
            var html = _isTrusted ? mail.HtmlBody : SanitizeHtml(mail.HtmlBody);
            builder.AddContent(28, new MarkupString(html));
        }
        else
        {
            builder.AddContent(29, mail?.MailBodyWithoutHTML);
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Wraps the loop in a region at the caller's sequence so every chip can reuse sequences 0 to
    /// 2. Each chip shows the recipient's name if set, else the address, else an empty body.
    /// </summary>
    private void AddRecipientChips(RenderTreeBuilder builder, int sequence, List<Recipient> recipients, EColor color)
    {
        builder.OpenRegion(sequence);
        foreach (var receiver in recipients)
        {
            builder.OpenComponent<Chip>(0);
            builder.AddComponentParameter(1, "Color", color);
            builder.AddAttribute(2, "ChipBody", (RenderFragment)(body =>
            {
                if (receiver.EmailAddress.Name != null)
                {
                    body.AddContent(0, receiver.EmailAddress.Name);
                }
                else if (receiver.EmailAddress.Address != null)
                {
                    body.AddContent(1, receiver.EmailAddress.Address);
                }
            }));
            builder.CloseComponent();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Wrapped in a region so the caller passes a single sequence per action. A click on any of
    /// these icons only sets _selectedElement to null, which removes the details pane on the next
    /// render.
    /// </summary>
    private void AddMailAction(RenderTreeBuilder builder, int sequence, string iconClass, string titleKey)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "i");
        builder.AddAttribute(1, "class", $"ph-thin {iconClass} pdm-mail-action");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _selectedElement = null));
        builder.AddAttribute(3, "title", Localizer[titleKey].Value);
        builder.CloseElement();
        builder.CloseRegion();
    }
}
