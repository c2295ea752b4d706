/*
 * Publishes lists of sub-navigation items to subscribers through a public reactive subject field.
 */
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services;

public class SubNavigationService
{
    public Subject<List<SubNavigationItem>> SubnavigationItems = new();
}
