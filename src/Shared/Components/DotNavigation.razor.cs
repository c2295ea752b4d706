/*
 * Renders a horizontal row of clickable dots, one for each item in `Items`, with a localized title
 * under each dot. Clicking a dot makes that item the only active one and re-renders the row. Each
 * dot exposes its own active state and the next item's state as data attributes, so CSS can style
 * the line that links them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components;

/// <summary>
/// Step indicator whose state lives in the `IsActive` flags of the items passed in.
/// </summary>
public class DotNavigation : ComponentBase
{
    [Inject] public NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    [Parameter] 
    public required List<DotNavigationItem> Items { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }

    /// <summary>
    /// Looks up the item's position with `==`. It returns the following item's active state as a
    /// CSS string, or "false" for the last item or one not found. For example, with items A, B, C
    /// and B active, A yields B's true value.
    /// </summary>
    private string IsNextItemActive(DotNavigationItem item)
    {
        var index = Items.FindIndex(i => i == item);
        if (index >= 0 && index < Items.Count - 1)
        {
            return Items[index + 1].IsActive.ConvertToCssString();
        }

        return "false";
    }

    /// <summary>
    /// Clears `IsActive` on every other item, then sets it on the clicked one. The parent's item
    /// objects are changed in place, so exactly one stays active.
    /// </summary>
    private void OnClick(DotNavigationItem item)
    {
        foreach (var i in Items.Where(t => t != item))
        {
            i.IsActive = false;
        }

        item.IsActive = true;

        var relativePath = NavigationManager.Uri.Split("#")[0];
    
        // Needed because the item flags changed outside of Blazor's parameter flow.
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "pdm-dots-container");

        var position = 0;
        // `position` counts the loop so the last dot can be detected.
        foreach (var item in Items)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "pdm-dot-container");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick(item)));

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "pdm-dot-inner-container");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "pdm-dots");
            builder.AddAttribute(9, "data-active", item.IsActive.ConvertToCssString());
            builder.AddAttribute(10, "data-is-next-active", IsNextItemActive(item));
            builder.AddMarkupContent(11, "<div class=\"pdm-dot-inner\"></div><div class=\"pdm-dot-outer\"></div>");
            // Draws a connecting line after every dot except the last; with three items, only
            // positions 0 and 1 get one.
            if (position < Items.Count - 1)
            {
                builder.AddMarkupContent(12, "<hr class=\"pdm-dot-line\">");
            }
            builder.CloseElement();

            builder.CloseElement();

            // `Title` is used as a localization key, not as display text.
            builder.AddContent(14, Localizer[item.Title].Value);
            builder.CloseElement();

            position++;
        }

        builder.CloseElement();
    }
}
