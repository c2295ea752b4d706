/*
 * Publishes route changes through one settable reactive subject property.
 */
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services;

public class RouterService
{
    public Subject<Route> RouteSubject { get; set; } = new();
}
