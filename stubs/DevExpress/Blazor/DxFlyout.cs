// Stand-in for the DevExpress DxFlyout component, written from the app's callers.
// Rendered only while IsOpen. Without client scripts the stand-in cannot measure PositionTarget or
// RestrictionTarget, so the flyout is placed relative to its own place in the markup: Position TopRight
// opens it above that point, extending to the right (the callers fine-tune it with a style attribute).
// HeaderVisible shows a header with HeaderText; CloseMode Button adds a close button to it that
// raises IsOpenChanged(false). RenderStyle colours the flyout like a button of that style.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxFlyout : ComponentBase
{
    private bool _open;
    private bool? _lastIsOpen;

    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public FlyoutCloseMode CloseMode { get; set; }
    [Parameter] public bool FitToRestriction { get; set; }
    [Parameter] public string HeaderCssClass { get; set; }
    [Parameter] public string HeaderText { get; set; }
    [Parameter] public bool HeaderVisible { get; set; }
    [Parameter] public string Height { get; set; }
    [Parameter] public bool IsOpen { get; set; }
    [Parameter] public EventCallback<bool> IsOpenChanged { get; set; }
    [Parameter] public FlyoutPosition Position { get; set; }
    [Parameter] public string PositionTarget { get; set; }
    [Parameter] public bool PreventCloseOnPositionTargetClick { get; set; }
    [Parameter] public ButtonRenderStyle RenderStyle { get; set; }
    [Parameter] public string RestrictionTarget { get; set; }
    [Parameter] public string Width { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        // Follow the parameter when the caller changes it; the close button changes the state in between.
        if (IsOpen != _lastIsOpen) _open = (_lastIsOpen = IsOpen).Value;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!_open) return;

        // Zero-size anchor at the flyout's place in the markup.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dxbl-flyout-anchor");
        builder.AddAttribute(2, "style", "position:relative;width:0;height:0");

        builder.OpenElement(3, "div");
        RenderHelpers.Splat(builder, 4, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-flyout", "dxbl-flyout-" + RenderStyle.ToString().ToLowerInvariant()),
            RenderHelpers.Styles("position:absolute;z-index:1045;display:flex;flex-direction:column;background:#fff;border:1px solid rgba(0,0,0,.2);border-radius:.3rem;box-shadow:0 .5rem 1rem rgba(0,0,0,.15)",
                PlacementStyle(Position),
                Width == null ? null : "width:" + RenderHelpers.CssSize(Width),
                Height == null ? null : "height:" + RenderHelpers.CssSize(Height)));
        builder.AddAttribute(7, "data-position-target", PositionTarget);

        if (HeaderVisible)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", RenderHelpers.Classes("dxbl-flyout-header", HeaderCssClass));
            builder.AddAttribute(10, "style", "display:flex;align-items:center;gap:.5rem;padding:.25rem .5rem;flex:0 0 auto");
            builder.OpenElement(11, "span");
            builder.AddAttribute(12, "style", "flex:1 1 auto");
            builder.AddContent(13, HeaderText);
            builder.CloseElement();
            if (CloseMode == FlyoutCloseMode.Button)
            {
                builder.OpenElement(14, "button");
                builder.AddAttribute(15, "type", "button");
                builder.AddAttribute(16, "class", "dxbl-flyout-close-button btn-close");
                builder.AddAttribute(17, "aria-label", "Close");
                builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAsync));
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "dxbl-flyout-body");
        builder.AddAttribute(21, "style", "flex:1 1 auto;overflow:auto;padding:.5rem");
        builder.AddContent(22, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    private static string PlacementStyle(FlyoutPosition position) => position switch
    {
        FlyoutPosition.TopRight => "bottom:0;left:0",
        _ => "top:0;left:0",
    };

    private async Task CloseAsync()
    {
        _open = false;
        StateHasChanged();
        await IsOpenChanged.InvokeAsync(false);
    }
}
