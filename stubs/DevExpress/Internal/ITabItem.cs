// Stand-in plumbing: what a tab container (DxTabs, DxFormLayoutTabPages) needs from its tabs to draw the
// tab strip. Written for the stand-in; not DevExpress code.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor.Internal;

internal interface ITabItem
{
    bool IsVisible { get; }
    string HeaderCssClass { get; }
    string IconCssClass { get; }
    /// <summary>The tab's caption (text or template).</summary>
    RenderFragment Header { get; }
    /// <summary>Attributes the caller added to the tab (DxTab) that belong on its header element.</summary>
    IReadOnlyDictionary<string, object> HeaderAttributes { get; }
    /// <summary>False for a tab without a page (DxTab): clicking it raises its Click and does not activate it.</summary>
    bool HasPage { get; }
    Task OnHeaderClickAsync();
    /// <summary>Re-renders the page after the active tab changed.</summary>
    void Refresh();
}
