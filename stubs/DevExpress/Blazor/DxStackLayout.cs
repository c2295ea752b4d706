// Stand-in for the DevExpress DxStackLayout component, written from the app's callers.
// Lays out its DxStackLayoutItem children in a CSS flex box along Orientation.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxStackLayout : ComponentBase
{
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public Orientation Orientation { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var vertical = Orientation == Orientation.Vertical;
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            vertical ? "dxbl-stack-layout dxbl-stack-layout-vertical" : "dxbl-stack-layout dxbl-stack-layout-horizontal",
            vertical ? "display:flex;flex-direction:column;height:100%" : "display:flex;flex-direction:row;width:100%");
        builder.AddContent(4, Items);
        builder.CloseElement();
    }
}
