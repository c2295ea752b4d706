// Stand-in for the DevExpress DxTabPage component (a tab of DxTabs with content), written from the app's
// callers. Its tab shows TabIconCssClass and TextTemplate (or Text); CssClass styles the tab. The page
// renders its ChildContent in place while active (see TabsRenderMode for OnDemand).
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxTabPage : ComponentBase, ITabItem, IDisposable
{
    private bool _visited;

    [CascadingParameter] private DxTabs Owner { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public string TabIconCssClass { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public RenderFragment TextTemplate { get; set; }
    [Parameter] public bool Visible { get; set; } = true;

    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    bool ITabItem.IsVisible => Visible;
    string ITabItem.HeaderCssClass => CssClass;
    string ITabItem.IconCssClass => TabIconCssClass;
    IReadOnlyDictionary<string, object> ITabItem.HeaderAttributes => null;
    RenderFragment ITabItem.Header => TextTemplate ?? (b => b.AddContent(0, Text));
    bool ITabItem.HasPage => true;
    Task ITabItem.OnHeaderClickAsync() => Task.CompletedTask;
    void ITabItem.Refresh() => StateHasChanged();

    protected override void OnInitialized() => Owner?.Register(this);

    protected override void OnParametersSet() => Owner?.Report(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;
        var active = Owner == null || Owner.IsActive(this);
        if (active) _visited = true;
        // Only OnDemand keeps a visited page rendered, while DevExpress also has an AllTabs mode
        // that renders every page from the start; that mode has no counterpart in this stub.
        var keep = Owner != null && Owner.RenderMode == TabsRenderMode.OnDemand && _visited;
        if (!active && !keep) return;

        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, "dxbl-tabs-content", active ? null : "display:none");
        builder.AddAttribute(4, "role", "tabpanel");
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }

    public void Dispose() => Owner?.Unregister(this);
}
