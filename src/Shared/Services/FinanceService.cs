/*
 * Holds one readonly subject that publishes FinanceTab values to its subscribers.
 */
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class FinanceService
    {
        public readonly Subject<FinanceTab> FinanceTabSubject = new Subject<FinanceTab>();
    }
}
