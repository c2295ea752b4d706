// Stand-in for the DevExpress DxLoadingPanel component, written from the app's callers.
// Shows ChildContent; while Visible, an overlay over it shows a spinner and Text (inside a framed
// indicator area when IndicatorAreaVisible), shades the content when ApplyBackgroundShading and, when
// IsContentBlocked, keeps the content from being clicked.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxLoadingPanel : ComponentBase
{
    [Parameter] public bool ApplyBackgroundShading { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public bool IndicatorAreaVisible { get; set; } = true;
    [Parameter] public bool IsContentBlocked { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public bool Visible { get; set; }
    /// <summary>
    /// This stub never raises VisibleChanged, so the overlay only follows the Visible value passed
    /// in. The DevExpress panel raises it when the panel hides itself.
    /// </summary>
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, "dxbl-loading-panel-container", "position:relative");
        builder.AddAttribute(4, "aria-busy", Visible ? "true" : "false");
        builder.AddContent(5, ChildContent);

        if (Visible)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "dxbl-loading-panel");
            builder.AddAttribute(8, "style", RenderHelpers.Styles(
                "position:absolute;inset:0;z-index:1000;display:flex;align-items:center;justify-content:center",
                ApplyBackgroundShading ? "background:rgba(255,255,255,.6)" : null,
                IsContentBlocked ? "pointer-events:auto" : "pointer-events:none"));

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", RenderHelpers.Classes("dxbl-loading-panel-indicator", IndicatorAreaVisible ? "dxbl-loading-panel-area" : null));
            builder.AddAttribute(11, "role", "status");
            builder.AddAttribute(12, "style", RenderHelpers.Styles("display:flex;align-items:center;gap:.5rem;pointer-events:auto",
                IndicatorAreaVisible ? "padding:.75rem 1rem;background:#fff;border-radius:.3rem;box-shadow:0 .25rem .75rem rgba(0,0,0,.15)" : null));
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "dxbl-wait-indicator spinner-border spinner-border-sm");
            builder.AddAttribute(15, "aria-hidden", "true");
            builder.CloseElement();
            if (!string.IsNullOrEmpty(Text))
            {
                builder.OpenElement(16, "span");
                builder.AddAttribute(17, "class", "dxbl-loading-panel-text");
                builder.AddContent(18, Text);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
