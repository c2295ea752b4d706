// Stand-in for the DevExpress DxTab component (a tab of DxTabs without content), written from the app's
// callers: its tab shows TabIconCssClass and raises Click when clicked.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor;

public class DxTab : ComponentBase, ITabItem, IDisposable
{
    [CascadingParameter] private DxTabs Owner { get; set; }

    [Parameter] public EventCallback<TabClickEventArgs> Click { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public string TabIconCssClass { get; set; }
    [Parameter] public bool Visible { get; set; } = true;

    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    bool ITabItem.IsVisible => Visible;
    string ITabItem.HeaderCssClass => CssClass;
    string ITabItem.IconCssClass => TabIconCssClass;
    IReadOnlyDictionary<string, object> ITabItem.HeaderAttributes => AdditionalAttributes;
    RenderFragment ITabItem.Header => null;
    bool ITabItem.HasPage => false;
    Task ITabItem.OnHeaderClickAsync() => Click.InvokeAsync(new TabClickEventArgs());
    void ITabItem.Refresh() { }

    protected override void OnInitialized() => Owner?.Register(this);

    protected override void OnParametersSet() => Owner?.Report(this);

    public void Dispose() => Owner?.Unregister(this);
}
