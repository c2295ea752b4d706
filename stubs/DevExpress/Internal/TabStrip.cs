// Stand-in plumbing: renders the tab strip of DxTabs and DxFormLayoutTabPages.
// Written for the stand-in; not DevExpress code.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor.Internal;

internal static class TabStrip
{
    /// <summary>Renders one header per visible tab (sequence numbers seq .. seq+15).</summary>
    public static void Render(RenderTreeBuilder builder, int seq, object receiver, IReadOnlyList<ITabItem> visibleTabs,
        int activeIndex, Func<ITabItem, int, Task> onClick)
    {
        builder.OpenElement(seq, "div");
        builder.AddAttribute(seq + 1, "class", "dxbl-tabs-tablist");
        builder.AddAttribute(seq + 2, "role", "tablist");
        builder.AddAttribute(seq + 3, "style", "display:flex;flex-wrap:wrap;align-items:stretch;gap:.125rem");
        for (var index = 0; index < visibleTabs.Count; index++)
        {
            var tab = visibleTabs[index];
            var position = index;
            var active = tab.HasPage && index == activeIndex;
            builder.OpenElement(seq + 4, "div");
            builder.SetKey(tab);
            RenderHelpers.Splat(builder, seq + 5, tab.HeaderAttributes,
                RenderHelpers.Classes("dxbl-tabs-item", active ? "dxbl-active active" : null, tab.HeaderCssClass),
                RenderHelpers.Styles("display:inline-flex;align-items:center;gap:.25rem;padding:.375rem .75rem;cursor:pointer",
                    active ? "border-bottom:2px solid currentColor" : "border-bottom:2px solid transparent"));
            builder.AddAttribute(seq + 8, "role", "tab");
            builder.AddAttribute(seq + 9, "tabindex", "0");
            builder.AddAttribute(seq + 10, "aria-selected", active ? "true" : "false");
            builder.AddAttribute(seq + 11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(receiver, () => onClick(tab, position)));
            builder.AddAttribute(seq + 12, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(receiver,
                e => e.Key is "Enter" or " " ? onClick(tab, position) : Task.CompletedTask));
            if (!string.IsNullOrEmpty(tab.IconCssClass))
            {
                builder.OpenElement(seq + 13, "span");
                builder.AddAttribute(seq + 14, "class", RenderHelpers.Classes("dxbl-image", tab.IconCssClass));
                builder.CloseElement();
            }
            builder.AddContent(seq + 15, tab.Header);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
