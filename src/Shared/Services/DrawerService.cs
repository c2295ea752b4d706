/*
 * Holds a behavior subject of drawer options whose initial value is null.
 */
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class DrawerService
    {
        public readonly BehaviorSubject<DrawerOptions?> DrawerSubject = new BehaviorSubject<DrawerOptions?>(null);
    }
}
