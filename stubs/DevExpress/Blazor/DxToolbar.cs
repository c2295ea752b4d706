// Stand-in for the DevExpress DxToolbar component, written from the app's callers: a horizontal bar of
// its DxToolbarItem children (Items). It also keeps which item of each GroupName is checked.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxToolbar : ComponentBase
{
    private readonly Dictionary<string, DxToolbarItem> _checked = new();

    [Parameter] public RenderFragment Items { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    internal bool IsChecked(DxToolbarItem item) =>
        !string.IsNullOrEmpty(item.GroupName) && _checked.TryGetValue(item.GroupName, out var current) && current == item;

    /// <summary>Items sharing a GroupName act like radio buttons: the clicked one becomes the checked one.</summary>
    internal void Check(DxToolbarItem item)
    {
        if (string.IsNullOrEmpty(item.GroupName)) return;
        _checked.TryGetValue(item.GroupName, out var previous);
        _checked[item.GroupName] = item;
        if (previous != null && previous != item) previous.Refresh();
    }

    internal void Forget(DxToolbarItem item)
    {
        if (!string.IsNullOrEmpty(item.GroupName) && _checked.TryGetValue(item.GroupName, out var current) && current == item)
            _checked.Remove(item.GroupName);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, "dxbl-toolbar", "display:flex;flex-wrap:wrap;align-items:center;gap:.25rem");
        builder.AddAttribute(4, "role", "toolbar");
        builder.OpenComponent<CascadingValue<DxToolbar>>(5);
        builder.AddComponentParameter(6, "Value", this);
        builder.AddComponentParameter(7, "IsFixed", true);
        builder.AddComponentParameter(8, "ChildContent", Items);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
