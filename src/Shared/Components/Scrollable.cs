/*
 * Sets a div's height to the viewport height minus a rem offset chosen from the window width. The
 * width is read from the browser once, after the first render, and a second render applies it.
 * Until then the width counts as 0, so only a breakpoint at or below 0 can win; otherwise OffsetY
 * is used. Later window resizes are not read again.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components.Rendering;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components;

/// <summary>
/// Scroll container as high as the viewport less an offset in rem. The offset for the widest
/// breakpoint the window reaches (EBreakpoint) wins; OffsetY stands where none is set.
/// </summary>
public class Scrollable : ComponentBase
{
    [Inject] public BrowserService BrowserService { get; set; } = null!;

    [Parameter] public double OffsetY { get; set; }
    [Parameter] public double? OffsetYXS { get; set; }
    [Parameter] public double? OffsetYSM { get; set; }
    [Parameter] public double? OffsetYMD { get; set; }
    [Parameter] public double? OffsetYLG { get; set; }
    [Parameter] public double? OffsetYXL { get; set; }
    [Parameter] public double? OffsetYXXL { get; set; }
    [Parameter] public RenderFragment? Content { get; set; }

    private double _width;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // A null dimensions result leaves the width at 0.
            _width = (await BrowserService.GetDimensions())?.Width ?? 0;
            StateHasChanged();
        }
    }

    private double Offset()
    {
        (EBreakpoint breakpoint, double? offset)[] offsets =
        [
            (EBreakpoint.Xxl, OffsetYXXL), (EBreakpoint.Xl, OffsetYXL), (EBreakpoint.Lg, OffsetYLG),
            (EBreakpoint.Md, OffsetYMD), (EBreakpoint.Sm, OffsetYSM), (EBreakpoint.Xs, OffsetYXS),
        ];
        // The list runs from widest to narrowest, so the first offset that is set and whose
        // breakpoint the width reaches wins. Example: with only OffsetYMD and OffsetYXS set, a
        // width at or above Md picks OffsetYMD, and a narrower width that reaches Xs picks
        // OffsetYXS. If nothing matches, the default tuple's null offset falls back to OffsetY.
        return offsets.FirstOrDefault(o => o.offset.HasValue && _width >= (int)o.breakpoint).offset ?? OffsetY;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-scrollable");
        // The invariant culture keeps the decimal point a dot (3.5rem) under cultures that would
        // write 3,5.
        builder.AddAttribute(2, "style", $"height: calc(100vh - {Offset().ToString(CultureInfo.InvariantCulture)}rem);");
        builder.AddContent(3, Content);
        builder.CloseElement();
    }
}
