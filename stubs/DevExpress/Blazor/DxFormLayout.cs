// Stand-in for the DevExpress DxFormLayout component, written from the app's callers.
// A 12-column CSS grid; its items, groups and tab pages take ColSpanMd columns each (all 12 by default).
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayout : ComponentBase
{
    /// <summary>The grid used by the layout and by the bodies of its groups and tab pages.</summary>
    internal const string GridStyle = "display:grid;grid-template-columns:repeat(12,minmax(0,1fr));gap:.5rem 1rem;align-items:start";

    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    internal static string SpanStyle(int colSpan, bool beginRow)
    {
        var span = colSpan is > 0 and <= 12 ? colSpan : 12;
        return beginRow ? $"grid-column:1 / span {span}" : $"grid-column:span {span}";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-fl", CssClass), GridStyle);
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
