// Stand-in for the DevExpress DxWindow component, written from the app's callers.
// A non-modal window rendered only while visible, placed at PositionX/PositionY (pixels from the
// viewport's top-left corner), with a header (HeaderText, close button if ShowCloseButton) and a body
// (BodyContentTemplate). AllowDrag moves it by its header, AllowResize makes it resizable (CSS resize).
// The close button raises Closing and hides the window until Visible is set again.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxWindow : ComponentBase
{
    private readonly DragMove _drag = new();
    private bool _shown;
    private bool? _lastVisible;

    [Parameter] public bool AllowDrag { get; set; }
    [Parameter] public bool AllowResize { get; set; }
    [Parameter] public RenderFragment<IPopupElementInfo> BodyContentTemplate { get; set; }
    [Parameter] public EventCallback<WindowClosingEventArgs> Closing { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public string HeaderCssClass { get; set; }
    [Parameter] public string HeaderText { get; set; }
    [Parameter] public string Height { get; set; }
    [Parameter] public int PositionX { get; set; }
    [Parameter] public int PositionY { get; set; }
    [Parameter] public bool ShowCloseButton { get; set; }
    [Parameter] public bool Visible { get; set; }
    [Parameter] public string Width { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        // A window closed by its close button stays closed until the caller changes Visible.
        if (Visible != _lastVisible)
        {
            _shown = Visible;
            _lastVisible = Visible;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!_shown) return;

        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-window", CssClass),
            RenderHelpers.Styles(
                FormattableString.Invariant($"position:fixed;left:{PositionX}px;top:{PositionY}px;z-index:1040"),
                "display:flex;flex-direction:column;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.3rem;box-shadow:0 .5rem 1rem rgba(0,0,0,.2)",
                Width == null ? null : "width:" + RenderHelpers.CssSize(Width),
                Height == null ? null : "height:" + RenderHelpers.CssSize(Height),
                AllowResize ? "resize:both;overflow:hidden" : null,
                _drag.Transform));
        builder.AddAttribute(4, "role", "dialog");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", RenderHelpers.Classes("dxbl-window-header", HeaderCssClass));
        builder.AddAttribute(7, "style", RenderHelpers.Styles("display:flex;align-items:center;gap:.5rem;padding:.5rem 1rem;flex:0 0 auto", AllowDrag ? "cursor:move" : null));
        if (AllowDrag) builder.AddAttribute(8, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, _drag.Start));
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "dxbl-window-header-text");
        builder.AddAttribute(11, "style", "flex:1 1 auto");
        builder.AddContent(12, HeaderText);
        builder.CloseElement();
        if (ShowCloseButton)
        {
            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "class", "dxbl-window-header-button btn-close");
            builder.AddAttribute(16, "aria-label", "Close");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAsync));
            builder.AddEventStopPropagationAttribute(18, "onmousedown", true);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "dxbl-window-body");
        builder.AddAttribute(21, "style", "flex:1 1 auto;overflow:auto;min-height:0");
        if (BodyContentTemplate != null) builder.AddContent(22, BodyContentTemplate(PopupElementInfo.Instance));
        builder.CloseElement();

        builder.CloseElement();

        _drag.RenderCaptureLayer(builder, 23, this);
    }

    /// <summary>
    /// The window is hidden before Closing runs, and nothing is read back from the event arguments
    /// afterwards, so no handler can keep it open. In DevExpress, a Closing handler can cancel the
    /// close through the arguments' Cancel property.
    /// </summary>
    private async Task CloseAsync()
    {
        _shown = false;
        StateHasChanged();
        await Closing.InvokeAsync(new WindowClosingEventArgs());
    }
}
