// Stand-in for the DevExpress DxGridLayoutItem component, written from the app's callers: a cell of the
// enclosing DxGridLayout holding Template, placed in the named Area or at Row/Column (0-based) spanning
// ColumnSpan columns.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxGridLayoutItem : ComponentBase
{
    [Parameter] public string Area { get; set; }
    [Parameter] public int Column { get; set; }
    [Parameter] public int ColumnSpan { get; set; } = 1;
    [Parameter] public string CssClass { get; set; }
    [Parameter] public int Row { get; set; }
    [Parameter] public RenderFragment Template { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var placement = !string.IsNullOrWhiteSpace(Area)
            ? "grid-area:" + Area.Trim()
            : $"grid-row:{Row + 1};grid-column:{Column + 1} / span {Math.Max(1, ColumnSpan)}";
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-grid-layout-item", CssClass),
            RenderHelpers.Styles(placement, "min-width:0;min-height:0"));
        builder.AddContent(4, Template);
        builder.CloseElement();
    }
}
