// Stand-in for the DevExpress DxTabs component, written from the app's callers.
// A tab strip over its DxTabPage/DxTab children (in markup order, visible ones only) above the active
// page's content. Clicking a page's tab activates it and raises ActiveTabIndexChanged; clicking a DxTab
// raises that tab's Click. RenderMode: see TabsRenderMode.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxTabs : ComponentBase
{
    private readonly OrderedChildren<ITabItem> _tabs = new();
    private int _active;
    private int? _lastActiveTabIndex;

    [Parameter] public int ActiveTabIndex { get; set; }
    [Parameter] public EventCallback<int> ActiveTabIndexChanged { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public TabsRenderMode RenderMode { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        // Follow the parameter when the caller changes it; otherwise keep the tab the user chose.
        if (ActiveTabIndex != _lastActiveTabIndex) _active = (_lastActiveTabIndex = ActiveTabIndex).Value;
    }

    internal void Register(ITabItem tab)
    {
        _tabs.Register(tab);
        StateHasChanged();
    }

    internal void Unregister(ITabItem tab)
    {
        _tabs.Unregister(tab);
        // Removed outside a render of this container: render again (inside one, OnAfterRender does).
        if (!_tabs.PassActive) StateHasChanged();
    }

    internal void Report(ITabItem tab) => _tabs.Report(tab);

    private List<ITabItem> VisibleTabs() => _tabs.Items.Where(t => t.IsVisible).ToList();

    internal bool IsActive(ITabItem tab) => VisibleTabs().IndexOf(tab) is var index && index >= 0 && index == _active;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        _tabs.BeginPass();
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, RenderHelpers.Classes("dxbl-tabs", CssClass), "display:flex;flex-direction:column");
        TabStrip.Render(builder, 4, this, VisibleTabs(), _active, OnTabClickAsync);
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "dxbl-tabs-content-panel");
        builder.AddAttribute(32, "style", "flex:1 1 auto;min-height:0");
        builder.OpenComponent<CascadingValue<DxTabs>>(33);
        builder.AddComponentParameter(34, "Value", this);
        builder.AddComponentParameter(35, "IsFixed", true);
        builder.AddComponentParameter(36, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if (_tabs.EndPass()) StateHasChanged();
    }

    private async Task OnTabClickAsync(ITabItem tab, int index)
    {
        if (!tab.HasPage)
        {
            await tab.OnHeaderClickAsync();
            return;
        }
        if (index == _active) return;
        _active = index;
        foreach (var item in _tabs.Items) item.Refresh();
        StateHasChanged();
        await ActiveTabIndexChanged.InvokeAsync(index);
    }
}
