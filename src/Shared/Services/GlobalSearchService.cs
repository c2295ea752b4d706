/*
 * Exposes one readonly Subject that carries GlobalSearch values to whoever holds this service.
 */
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class GlobalSearchService
    {
        public readonly Subject<GlobalSearch> GlobalSearchSubject = new Subject<GlobalSearch>();
    }
}
