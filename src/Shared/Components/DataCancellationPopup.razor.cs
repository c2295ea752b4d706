/*
 * Shows a DevExpress confirmation popup for cancelling data, built in code rather than markup,
 * whose close can be vetoed. The popup is visible when the bound `DataCancellationVisible` flag is
 * true, and that flag is two-way bound through `DataCancellationVisibleChanged`. The Yes and No
 * buttons only forward their clicks to the parent's callbacks. The "Do not ask anymore" checkbox
 * in the footer sets `DoNotAskAnymoreAccepted`, and the Closing handler reads that flag to decide
 * whether the popup may close. The Closed handler then clears the flag, so the next showing asks
 * again.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Utils;

namespace DorlaBex.Shared.Components
{
    /// <summary>
    /// The confirmation popup; the parent controls visibility and handles the Yes and No clicks.
    /// </summary>
    public class DataCancellationPopup : ComponentBase
    {
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

        [Parameter] public bool DataCancellationVisible { get; set; }
        [Parameter] public EventCallback<bool> DataCancellationVisibleChanged { get; set; }
        [Parameter] public string? DataCancellationPopupWidth { get; set; }
        [Parameter] public string? CssClassParam { get; set; }

        [Parameter] public string? Headertext { get; set; }
        [Parameter] public string? Message { get; set; }

        [Parameter] public EventCallback<MouseEventArgs> OnYesClick { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnNoClick { get; set; }
        /// <summary>
        /// Filled by the reference capture in `BuildRenderTree`, so it is null until the first
        /// render has run.
        /// </summary>
        private DevExpress.Blazor.DxPopup Popup;
        private bool PopupVisible { get; set; } = false;
        /// <summary>
        /// Gate for closing, bound to the footer checkbox: while false, every attempt to close is
        /// cancelled in `DataCancellationPopupClosing`.
        /// </summary>
        private bool DoNotAskAnymoreAccepted { get; set; }
        

        /// <summary>
        /// `IsInitialized` guards against showing the popup before DevExpress has finished setting
        /// it up; in that case a browser alert is raised through JS interop instead.
        /// </summary>
        private async Task ShowClick(MouseEventArgs args)
        {
            if (Popup.IsInitialized)
                await Popup.ShowAsync();
            else
                await JsRuntime.InvokeVoidAsync("alert", "The component has not been initialized yet. Please try later.");
        }
        private async Task CloseClick(MouseEventArgs args)
        {
            await Popup.CloseAsync();
        }
        /// <summary>
        /// Runs after a close has been allowed. It resets the checkbox state so the next showing
        /// starts unchecked.
        /// </summary>
        void DataCancellationPopupClosed(PopupClosedEventArgs args)
        {
            DoNotAskAnymoreAccepted = false;
            Logger.Debug($"DataCancellationPopupClosed!!!: ");
        }

        /// <summary>
        /// For example, with the box unchecked `Cancel` becomes true and the popup stays open; once
        /// it is checked, `Cancel` is false and the close goes ahead.
        /// </summary>
        void DataCancellationPopupClosing(PopupClosingEventArgs args)
        {
            args.Cancel = !DoNotAskAnymoreAccepted;
            Logger.Debug($"DataCancellationPopupClosing: ");
        }


        protected override async Task OnInitializedAsync()
        {
            
        }

        /// <summary>
        /// Fills in localized header and message text only when the parent left them null, so
        /// values the parent supplies always win.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (Headertext is null )
            {
                Headertext = Localizer.GetString("DataCancellationPopupHeader");
            }
            if (Message is null )
            {
                Message = Localizer.GetString("DataCancellationPopupMessage");
            }
            // Adds the component's own style class after whatever classes the parent passed; the
            // leading space separates it from them.
            CssClassParam += " DataCancellationPopup-local-style";
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxPopup>(0);
            // The Closing and Closed callbacks target `this`, so Blazor re-renders this component
            // after each one runs.
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, DataCancellationPopupClosed));
            builder.AddComponentParameter(2, "Closing", EventCallback.Factory.Create<PopupClosingEventArgs>(this, DataCancellationPopupClosing));
            builder.AddComponentParameter(3, "CssClass", CssClassParam);
            builder.AddComponentParameter(4, "ShowFooter", true);
            builder.AddComponentParameter(5, "Width", DataCancellationPopupWidth);
            // `Visible` paired with `VisibleChanged` below forms the popup's two-way visibility
            // binding.
            builder.AddComponentParameter(6, "Visible", DataCancellationVisible);
            // Writes this component's copy of the flag and raises the change to the parent.
            builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, async value =>
            {
                DataCancellationVisible = value;
                await DataCancellationVisibleChanged.InvokeAsync(value);
            }));

            // The header shows `Headertext` as plain text; the popup's element-info context is not
            // used.
            builder.AddAttribute(8, "HeaderContentTemplate", (RenderFragment<IPopupElementInfo>)(context => header =>
            {
                header.AddContent(9, Headertext);
            }));

            // Message paragraph with a spinner placed in front of the text; `AddMarkupContent`
            // inserts the span as raw HTML.
            builder.AddAttribute(10, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(11, "p");
                body.AddAttribute(12, "align", "center");
                body.AddMarkupContent(13, "<span class=\"spinner-border spinner-border-lg align-center\"></span>");
                body.AddContent(14, Message);
                body.CloseElement();

                body.OpenElement(16, "p");
                body.AddAttribute(17, "align", "center");

                body.OpenComponent<DxButton>(18);
                // Wraps the parent's callback so the click is forwarded to it unchanged; the popup
                // does not close itself on Yes or No.
                body.AddComponentParameter(19, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnYesClick));
                body.AddComponentParameter(20, "RenderStyle", ButtonRenderStyle.Primary);
                body.AddComponentParameter(21, "Text", Localizer["Yes"].Value);
                body.CloseComponent();

                body.OpenComponent<DxButton>(23);
                body.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OnNoClick));
                body.AddComponentParameter(25, "RenderStyle", ButtonRenderStyle.Primary);
                body.AddComponentParameter(26, "Text", Localizer["No"].Value);
                body.CloseComponent();

                body.CloseElement();
            }));

            // The footer holds only the opt-out checkbox, pushed to the left by the auto right
            // margin.
            builder.AddAttribute(27, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<DxCheckBox<bool>>(28);
                footer.AddAttribute(29, "style", "margin-left: 0; margin-right: auto;");
                footer.AddComponentParameter(30, "Checked", DoNotAskAnymoreAccepted);
                footer.AddComponentParameter(31, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => DoNotAskAnymoreAccepted = value));
                // `CheckedExpression` identifies the bound field for DevExpress, alongside the
                // manual `Checked`/`CheckedChanged` pair.
                footer.AddComponentParameter(32, "CheckedExpression", (Expression<Func<bool>>)(() => DoNotAskAnymoreAccepted));
                footer.AddComponentParameter(33, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddContent(34, Localizer["Do not ask anymore"].Value);
                }));
                footer.CloseComponent();
            }));

            // Stores the rendered `DxPopup` instance in `Popup` for `ShowClick` and `CloseClick`.
            builder.AddComponentReferenceCapture(35, value => Popup = (DxPopup)value);
            builder.CloseComponent();
        }
    }
}
