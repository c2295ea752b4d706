/*
 * Holds one shared subject that publishes ContactTab values to its subscribers.
 */
using DorlaBex.Shared.Models.Tabs;
using DorlaBex.Shared.Reactive;

namespace DorlaBex.Shared.Services
{
    public class ContactService
    {
        public Subject<ContactTab> ContactTabSubject { get; set; } = new Subject<ContactTab>();
    }
}
