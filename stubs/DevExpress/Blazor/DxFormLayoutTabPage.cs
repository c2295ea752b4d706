// Stand-in for the DevExpress DxFormLayoutTabPage component, written from the app's callers.
// A tab of DxFormLayoutTabPages captioned Caption; while active it shows ChildContent in a 12-column grid.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutTabPage : ComponentBase, ITabItem, IDisposable
{
    [CascadingParameter] private DxFormLayoutTabPages Owner { get; set; }

    [Parameter] public string Caption { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>
    /// This stub shows every tab page, because it has no Visible parameter. In DevExpress, setting
    /// Visible to false hides a tab page.
    /// </summary>
    bool ITabItem.IsVisible => true;
    string ITabItem.HeaderCssClass => null;
    string ITabItem.IconCssClass => null;
    IReadOnlyDictionary<string, object> ITabItem.HeaderAttributes => null;
    RenderFragment ITabItem.Header => b => b.AddContent(0, Caption);
    bool ITabItem.HasPage => true;
    Task ITabItem.OnHeaderClickAsync() => Task.CompletedTask;
    void ITabItem.Refresh() => StateHasChanged();

    protected override void OnInitialized() => Owner?.Register(this);

    protected override void OnParametersSet() => Owner?.Report(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Owner != null && !Owner.IsActive(this)) return;
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, "dxbl-fl-tab-page", RenderHelpers.Styles(DxFormLayout.GridStyle, "padding-top:.5rem"));
        builder.AddAttribute(4, "role", "tabpanel");
        builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }

    public void Dispose() => Owner?.Unregister(this);
}
