/*
 * Holds three reactive subjects that publish navigation item lists, footer item lists and single
 * item changes to subscribers.
 */
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services;

public class NavigationService
{
    public readonly Subject<List<NavigationItem>> NavigationItems = new();
    public readonly Subject<List<NavigationItem>> NavigationFooterItems = new();
    public readonly Subject<NavigationItem> NavigationItemChanged = new();
}
