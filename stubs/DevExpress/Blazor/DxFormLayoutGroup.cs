// Stand-in for the DevExpress DxFormLayoutGroup component, written from the app's callers.
// A cell of the form layout grid (ColSpanMd columns) with a header (Caption, and an expand/collapse
// button when ExpandButtonDisplayMode is Start) over a nested 12-column grid holding ChildContent,
// shown while expanded (Expanded, true by default).
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxFormLayoutGroup : ComponentBase
{
    private bool _expanded = true;
    private bool? _lastExpanded;

    [Parameter] public string Caption { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public GroupExpandButtonDisplayMode ExpandButtonDisplayMode { get; set; }
    [Parameter] public bool Expanded { get; set; } = true;
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        if (Expanded != _lastExpanded) _expanded = (_lastExpanded = Expanded).Value;
        if (ExpandButtonDisplayMode == GroupExpandButtonDisplayMode.Hidden) _expanded = Expanded;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var collapsible = ExpandButtonDisplayMode == GroupExpandButtonDisplayMode.Start;
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-fl-group", _expanded ? "dxbl-expanded" : "dxbl-collapsed"),
            RenderHelpers.Styles(DxFormLayout.SpanStyle(ColSpanMd, false), "border:1px solid rgba(0,0,0,.125);border-radius:.25rem"));

        if (collapsible || !string.IsNullOrEmpty(Caption))
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "dxbl-fl-group-header");
            builder.AddAttribute(6, "style", "display:flex;align-items:center;gap:.5rem;padding:.5rem .75rem;border-bottom:1px solid rgba(0,0,0,.125)");
            if (collapsible)
            {
                builder.OpenElement(7, "button");
                builder.AddAttribute(8, "type", "button");
                builder.AddAttribute(9, "class", "dxbl-fl-group-expand-btn");
                builder.AddAttribute(10, "aria-expanded", _expanded ? "true" : "false");
                // The header button only flips the group's own expanded state. The DevExpress
                // group raises ExpandedChanged when the user expands or collapses it, but this
                // stub has no such event, so a caller bound to Expanded is not told.
                builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _expanded = !_expanded));
                builder.AddContent(12, _expanded ? "\u25BE" : "\u25B8");
                builder.CloseElement();
            }
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "dxbl-fl-group-caption");
            builder.AddContent(15, Caption);
            builder.CloseElement();
            builder.CloseElement();
        }

        if (_expanded)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "dxbl-fl-group-body");
            builder.AddAttribute(18, "style", RenderHelpers.Styles(DxFormLayout.GridStyle, "padding:.75rem"));
            builder.AddContent(19, ChildContent);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
