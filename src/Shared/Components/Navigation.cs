/*
 * Renders the main menu as a nav element with two lists and a logout link. It is fed by the
 * navigation service's push streams, not by parameters. Each pushed list replaces the local copy
 * and asks for a re-render through InvokeAsync, because a push may arrive off the renderer's
 * context. A single-item push only copies its notification count onto local items with the same
 * title. Location changes also re-render, so the active highlight follows the URL. Dispose
 * releases the subscriptions and the location handler.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;
using DorlaBex.Shared.Services;

namespace DorlaBex.Shared.Components;

/// <summary>
/// Main menu: the items MainLayout publishes through NavigationService, the footer items below
/// them and Logout. NavigationItemChanged updates one item (matched by Title), e.g. its badge.
/// </summary>
public class Navigation : ComponentBase, IDisposable
{
    [Inject] public NavigationService NavigationService { get; set; } = null!;
    [Inject] public IAccountService AccountService { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; } = null!;

    /// <summary>
    /// Kept so that Dispose can unsubscribe both list streams.
    /// </summary>
    private readonly List<Subscription<List<NavigationItem>>> _listSubscriptions = [];
    private Subscription<NavigationItem>? _itemSubscription;
    private List<NavigationItem> _items = [];
    private List<NavigationItem> _footerItems = [];

    protected override void OnInitialized()
    {
        // The subjects do not replay, so the subscriptions must exist before MainLayout publishes.
        _listSubscriptions.Add(NavigationService.NavigationItems.Subscribe(new Observer<List<NavigationItem>>(items =>
        {
            // A null push clears the list rather than leaving null for the render loop to
            // enumerate.
            _items = items ?? [];
            InvokeAsync(StateHasChanged);
        })));
        _listSubscriptions.Add(NavigationService.NavigationFooterItems.Subscribe(new Observer<List<NavigationItem>>(items =>
        {
            _footerItems = items ?? [];
            InvokeAsync(StateHasChanged);
        })));
        _itemSubscription = NavigationService.NavigationItemChanged.Subscribe(new Observer<NavigationItem>(OnItemChanged));
        NavigationManager.LocationChanged += OnLocationChanged;
    }

    public void Dispose()
    {
        _listSubscriptions.ForEach(subscription => subscription.Unsubscribe());
        _itemSubscription?.Unsubscribe();
        NavigationManager.LocationChanged -= OnLocationChanged;
    }

    private void OnItemChanged(NavigationItem changed)
    {
        // Matching is by title, so every item with that title in either list takes the new count.
        // Only Notifications is copied, and the pushed item's other fields are ignored.
        foreach (var item in _items.Concat(_footerItems).Where(item => item.Title == changed.Title))
        {
            item.Notifications = changed.Notifications;
        }
        InvokeAsync(StateHasChanged);
    }

    private void OnLocationChanged(object? sender, LocationChangedEventArgs e) => InvokeAsync(StateHasChanged);

    private bool IsActive(NavigationItem item)
    {
        // Example: a Uri of base + "offers/12?tab=2" becomes "offers/12" after the split, and
        // "/offers/12" after the prefix.
        var path = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0];
        // The root route "/" would prefix-match every path, so it counts as active only on an
        // exact "/". Other routes match by case-insensitive prefix, so "/offers" is active on
        // "/offers/12". When item.IsActive is set, the highlight is forced on.
        return item.IsActive || (item.Route == "/" ? path == "/" : path.StartsWith(item.Route, StringComparison.OrdinalIgnoreCase));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "nav");
        builder.AddAttribute(1, "class", "pdm-navigation");
        RenderList(builder, 2, _items);
        // The region gives the footer list its own sequence space, so RenderList can start again
        // at 0 as it does for a fresh list.
        builder.OpenRegion(3);
        RenderList(builder, 0, _footerItems);
        builder.CloseRegion();
        builder.OpenElement(4, "a");
        builder.AddAttribute(5, "class", "pdm-navigation-item pdm-navigation-logout");
        builder.AddAttribute(6, "href", "");
        // The href is empty and the default click is prevented, so clicking only runs Logout,
        // which does the navigating itself.
        builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AccountService.Logout()));
        builder.AddEventPreventDefaultAttribute(8, "onclick", true);
        builder.AddMarkupContent(9, "<i class=\"ph-thin ph-sign-out\"></i>");
        builder.OpenElement(10, "span");
        builder.AddContent(11, Localizer["Logout"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderList(RenderTreeBuilder builder, int sequence, List<NavigationItem> items)
    {
        builder.OpenElement(sequence, "ul");
        foreach (var item in items)
        {
            builder.OpenElement(sequence + 1, "li");
            // Keying by the item object keeps each li tied to its item when a pushed list reorders
            // them. A list made of new objects rebuilds every li.
            builder.SetKey(item);
            builder.AddAttribute(sequence + 2, "data-special", item.IsSpecial.ConvertToCssString());
            builder.OpenElement(sequence + 3, "a");
            builder.AddAttribute(sequence + 4, "href", item.Route);
            builder.AddAttribute(sequence + 5, "class", IsActive(item) ? "pdm-navigation-item active" : "pdm-navigation-item");
            builder.OpenElement(sequence + 6, "i");
            builder.AddAttribute(sequence + 7, "class", item.IconClass);
            builder.CloseElement();
            builder.OpenElement(sequence + 8, "span");
            builder.AddContent(sequence + 9, Localizer[item.Title]);
            builder.CloseElement();
            // The badge shows only for a positive count; zero or a negative count renders nothing.
            if (item.Notifications > 0)
            {
                builder.OpenElement(sequence + 10, "span");
                builder.AddAttribute(sequence + 11, "class", "pdm-navigation-badge");
                builder.AddContent(sequence + 12, item.Notifications);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
