// Stand-in for the DevExpress DxAccordionItem component (an item of a DxAccordion's Items), written from the
// app's callers: shows Text; with NavigateUrl it is a link (backslashes are read as slashes). With the
// accordion's SelectionMode Single the clicked item, or with UrlMatchMode Exact the item whose URL is the
// current location, is shown selected.
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

public class DxAccordionItem : ComponentBase, IDisposable
{
    [Inject] private NavigationManager Navigation { get; set; }
    [CascadingParameter] private DxAccordion Owner { get; set; }

    [Parameter] public string CssClass { get; set; }
    [Parameter] public string NavigateUrl { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; }

    protected override void OnInitialized() => Navigation.LocationChanged += OnLocationChanged;

    private void OnLocationChanged(object sender, LocationChangedEventArgs e) => InvokeAsync(StateHasChanged);

    internal void Refresh() => StateHasChanged();

    private string Href => string.IsNullOrEmpty(NavigateUrl) ? null : NavigateUrl.Replace('\\', '/').TrimStart('/');

    private bool MatchesLocation()
    {
        if (Href == null) return false;
        var current = Navigation.ToBaseRelativePath(Navigation.Uri);
        var end = current.IndexOfAny(new[] { '?', '#' });
        if (end >= 0) current = current[..end];
        return string.Equals(current.Trim('/'), Href.Trim('/'), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Each item renders as one flat entry with only its Text. The library's accordion item can
    /// also hold sub-items and an icon; this stub offers no parameter for them, so an item here
    /// never expands.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var enabled = Owner == null || Owner.Enabled;
        var selected = Owner != null && Owner.SelectionMode == NavigationSelectionMode.Single
            && (Owner.UrlMatchMode == NavigationUrlMatchMode.Exact && Href != null ? MatchesLocation() : Owner.SelectedItem == this);

        builder.OpenElement(0, "div");
        RenderHelpers.Splat(builder, 1, AdditionalAttributes,
            RenderHelpers.Classes("dxbl-accordion-item", selected ? "dxbl-active active" : null, enabled ? null : "dxbl-disabled", CssClass), null);
        builder.AddAttribute(4, "aria-selected", selected ? "true" : "false");

        builder.OpenElement(5, Href != null && enabled ? "a" : "div");
        builder.AddAttribute(6, "class", "dxbl-accordion-item-content");
        builder.AddAttribute(7, "style", "display:block;padding:.375rem .75rem;cursor:pointer;text-decoration:none;color:inherit");
        if (Href != null && enabled) builder.AddAttribute(8, "href", Href);
        if (enabled) builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Owner?.Select(this)));
        builder.AddContent(10, Text);
        builder.CloseElement();

        builder.CloseElement();
    }

    public void Dispose()
    {
        Navigation.LocationChanged -= OnLocationChanged;
        Owner?.Forget(this);
    }
}
