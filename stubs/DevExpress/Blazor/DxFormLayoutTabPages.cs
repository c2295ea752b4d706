// Stand-in for the DevExpress DxFormLayoutTabPages component, written from the app's callers.
// A full-width row of the form layout: a tab strip over its DxFormLayoutTabPage children (markup order)
// and the active page's content. Clicking a tab activates it and raises ActiveTabIndexChanged.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DevExpress.Blazor;

public class DxFormLayoutTabPages : ComponentBase
{
    private readonly OrderedChildren<ITabItem> _pages = new();
    private int _active;
    private int? _lastActiveTabIndex;

    [Parameter] public int ActiveTabIndex { get; set; }
    [Parameter] public EventCallback<int> ActiveTabIndexChanged { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnParametersSet()
    {
        // Follow the parameter when the caller changes it; otherwise keep the tab the user chose.
        if (ActiveTabIndex != _lastActiveTabIndex) _active = (_lastActiveTabIndex = ActiveTabIndex).Value;
    }

    internal void Register(ITabItem page)
    {
        _pages.Register(page);
        StateHasChanged();
    }

    internal void Unregister(ITabItem page)
    {
        _pages.Unregister(page);
        // Removed outside a render of this container: render again (inside one, OnAfterRender does).
        if (!_pages.PassActive) StateHasChanged();
    }

    internal void Report(ITabItem page) => _pages.Report(page);

    internal bool IsActive(ITabItem page) => _pages.IndexOf(page) is var index && index >= 0 && index == _active;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        _pages.BeginPass();
        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes, "dxbl-fl-tab-pages", "grid-column:1 / -1");
        TabStrip.Render(builder, 4, this, _pages.Items, _active, OnTabClickAsync);
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "dxbl-fl-tab-content");
        builder.OpenComponent<CascadingValue<DxFormLayoutTabPages>>(32);
        builder.AddComponentParameter(33, "Value", this);
        builder.AddComponentParameter(34, "IsFixed", true);
        builder.AddComponentParameter(35, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override void OnAfterRender(bool firstRender)
    {
        if (_pages.EndPass()) StateHasChanged();
    }

    private async Task OnTabClickAsync(ITabItem page, int index)
    {
        if (index == _active) return;
        _active = index;
        foreach (var item in _pages.Items) item.Refresh();
        StateHasChanged();
        await ActiveTabIndexChanged.InvokeAsync(index);
    }
}
