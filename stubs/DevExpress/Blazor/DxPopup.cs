// Stand-in for the DevExpress DxPopup component, written from the app's callers.
// A modal dialog rendered only while visible: a shaded full-screen layer with a centred box holding
// header (HeaderContentTemplate + close button), body and, if ShowFooter, footer. Closing by the close
// button, Escape (CloseOnEscape) or a click outside (CloseOnOutsideClick) raises Closing (cancellable),
// then VisibleChanged(false) and Closed. ShowAsync/CloseAsync do the same from code.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxPopup : ComponentBase
{
    private readonly DragMove _drag = new();
    private bool _shown;
    private bool? _lastVisible;

    [Parameter] public bool AllowDrag { get; set; }
    [Parameter] public RenderFragment<IPopupElementInfo> BodyContentTemplate { get; set; }
    [Parameter] public EventCallback<PopupClosedEventArgs> Closed { get; set; }
    [Parameter] public bool CloseOnEscape { get; set; } = true;
    [Parameter] public bool CloseOnOutsideClick { get; set; } = true;
    [Parameter] public EventCallback<PopupClosingEventArgs> Closing { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public RenderFragment<IPopupElementInfo> FooterContentTemplate { get; set; }
    [Parameter] public RenderFragment<IPopupElementInfo> HeaderContentTemplate { get; set; }
    [Parameter] public bool ShowFooter { get; set; }
    [Parameter] public bool Visible { get; set; }
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter] public string Width { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>True once the popup has rendered for the first time.</summary>
    public bool IsInitialized { get; private set; }

    /// <summary>Shows the popup and raises VisibleChanged(true).</summary>
    public async Task ShowAsync()
    {
        if (_shown) return;
        _shown = true;
        _drag.OffsetX = _drag.OffsetY = 0;
        StateHasChanged();
        await VisibleChanged.InvokeAsync(true);
    }

    /// <summary>Closes the popup the same way the close button does (Closing can cancel it).</summary>
    public Task CloseAsync() => TryCloseAsync();

    protected override void OnParametersSet()
    {
        // Follow the parameter when the caller changes it; ShowAsync/CloseAsync and the close button
        // change the state in between.
        if (Visible == _lastVisible) return;
        _lastVisible = Visible;
        if (Visible && !_shown) _drag.OffsetX = _drag.OffsetY = 0;
        _shown = Visible;
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender) IsInitialized = true;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!_shown) return;

        // Shaded layer; a click on it (outside the dialog) closes the popup when CloseOnOutsideClick.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dxbl-modal");
        builder.AddAttribute(2, "style", "position:fixed;inset:0;z-index:1050;display:flex;align-items:center;justify-content:center;background:rgba(0,0,0,.35)");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOutsideClickAsync));

        builder.OpenElement(4, "div");
        RenderHelpers.Splat(builder, 5, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-popup", CssClass),
            RenderHelpers.Styles("position:relative;display:flex;flex-direction:column;max-width:100vw;max-height:100vh;background:#fff;border-radius:.3rem;box-shadow:0 .5rem 1rem rgba(0,0,0,.2)",
                Width == null ? null : "width:" + RenderHelpers.CssSize(Width), _drag.Transform));
        builder.AddAttribute(8, "role", "dialog");
        builder.AddAttribute(9, "tabindex", "-1");
        builder.AddAttribute(10, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownAsync));
        builder.AddEventStopPropagationAttribute(11, "onclick", true);

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "dxbl-popup-header");
        builder.AddAttribute(14, "style", RenderHelpers.Styles("display:flex;align-items:center;gap:.5rem;padding:.5rem 1rem", AllowDrag ? "cursor:move" : null));
        if (AllowDrag) builder.AddAttribute(15, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, _drag.Start));
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "dxbl-popup-header-text");
        builder.AddAttribute(18, "style", "flex:1 1 auto");
        if (HeaderContentTemplate != null) builder.AddContent(19, HeaderContentTemplate(PopupElementInfo.Instance));
        builder.CloseElement();
        builder.OpenElement(20, "button");
        builder.AddAttribute(21, "type", "button");
        builder.AddAttribute(22, "class", "dxbl-popup-header-button btn-close");
        builder.AddAttribute(23, "aria-label", "Close");
        builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TryCloseAsync));
        builder.AddEventStopPropagationAttribute(25, "onmousedown", true);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "dxbl-popup-body");
        builder.AddAttribute(28, "style", "flex:1 1 auto;overflow:auto;padding:1rem");
        if (BodyContentTemplate != null) builder.AddContent(29, BodyContentTemplate(PopupElementInfo.Instance));
        builder.CloseElement();

        if (ShowFooter)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "dxbl-popup-footer");
            builder.AddAttribute(32, "style", "display:flex;align-items:center;justify-content:flex-end;gap:.5rem;padding:.5rem 1rem");
            if (FooterContentTemplate != null) builder.AddContent(33, FooterContentTemplate(PopupElementInfo.Instance));
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();

        _drag.RenderCaptureLayer(builder, 34, this);
    }

    private Task OnOutsideClickAsync(MouseEventArgs e) => CloseOnOutsideClick ? TryCloseAsync() : Task.CompletedTask;

    private Task OnKeyDownAsync(KeyboardEventArgs e) => CloseOnEscape && e.Key == "Escape" ? TryCloseAsync() : Task.CompletedTask;

    private async Task TryCloseAsync()
    {
        if (!_shown) return;
        // The closing arguments carry only Cancel here, while DevExpress also reports why the
        // popup is closing (close button, Escape, outside click or a call from code); the Closed
        // arguments below lack that reason as well.
        var closing = new PopupClosingEventArgs();
        await Closing.InvokeAsync(closing);
        if (closing.Cancel) return;
        _shown = false;
        StateHasChanged();
        await VisibleChanged.InvokeAsync(false);
        await Closed.InvokeAsync(new PopupClosedEventArgs());
    }
}
