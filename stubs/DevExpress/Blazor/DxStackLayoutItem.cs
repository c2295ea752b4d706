// Stand-in for the DevExpress DxStackLayoutItem component, written from the app's callers.
// Length is the item's size along the parent's orientation: a CSS length ("40px", "100%", "calc(...)")
// used as flex basis, "Nfr" as a share of the free space, none/"auto" for an equal share.
using System.Globalization;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxStackLayoutItem : ComponentBase
{
    [Parameter] public string CssClass { get; set; }
    [Parameter] public string Length { get; set; }
    [Parameter] public RenderFragment Template { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-stack-layout-item", CssClass),
            RenderHelpers.Styles(FlexStyle(Length), "min-width:0;min-height:0"));
        builder.AddContent(4, Template);
        builder.CloseElement();
    }

    private static string FlexStyle(string length)
    {
        if (string.IsNullOrWhiteSpace(length) || length.Trim() == "auto") return "flex:1 1 0";
        length = length.Trim();
        if (length.EndsWith("fr", StringComparison.OrdinalIgnoreCase)
            && double.TryParse(length[..^2], NumberStyles.Float, CultureInfo.InvariantCulture, out var share))
            return "flex:" + share.ToString(CultureInfo.InvariantCulture) + " 1 0";
        return "flex:0 1 " + RenderHelpers.CssSize(length);
    }
}
