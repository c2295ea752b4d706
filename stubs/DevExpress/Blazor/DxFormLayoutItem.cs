// Stand-in for the DevExpress DxFormLayoutItem component, written from the app's callers.
// A cell of the form layout grid (ColSpanMd columns; BeginRow starts a new row) showing Caption
// (CaptionCssClass; CaptionPosition Horizontal puts it left of the content) and ChildContent.
// The stand-in form layout has no data object, so ChildContent's context is null.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutItem : ComponentBase
{
    [Parameter] public bool BeginRow { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public string CaptionCssClass { get; set; }
    [Parameter] public CaptionPosition CaptionPosition { get; set; }
    [Parameter] public RenderFragment<object> ChildContent { get; set; }
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;
        var horizontal = CaptionPosition == CaptionPosition.Horizontal;
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-fl-item", horizontal ? "dxbl-fl-item-horizontal" : null, CssClass),
            RenderHelpers.Styles(DxFormLayout.SpanStyle(ColSpanMd, BeginRow),
                horizontal ? "display:flex;align-items:baseline;gap:.5rem" : "display:flex;flex-direction:column;gap:.25rem"));
        if (!string.IsNullOrEmpty(Caption))
        {
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "class", RenderHelpers.Classes("dxbl-fl-cpt", CaptionCssClass));
            builder.AddAttribute(6, "style", "flex:0 0 auto");
            builder.AddContent(7, Caption);
            builder.CloseElement();
        }
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "dxbl-fl-ctrl");
        builder.AddAttribute(10, "style", "flex:1 1 auto;min-width:0");
        if (ChildContent != null) builder.AddContent(11, ChildContent(null));
        builder.CloseElement();
        builder.CloseElement();
    }
}
