/*
 * Handle returned by Subscribe. Unsubscribe removes its observer from the observable, then
 * unsubscribes every child added with Add. Later calls do nothing. A child added after
 * unsubscribing is not stored and is left subscribed.
 */
namespace DorlaBex.Shared.Reactive;

public class Subscription<T>(Observable<T> observable, Observer<T> observer)
{
    private readonly List<Subscription<T>> _subscriptions = new();

    private bool _isUnsubscribed = false;

    public void Unsubscribe()
    {
        // The guard makes a repeated call harmless: the observer is removed once and the children
        // are not walked again.
        if (_isUnsubscribed) return;
        
        observable.Unsubscribe(observer);
        _isUnsubscribed = true;

        foreach (var subscription in _subscriptions)
        {
            subscription.Unsubscribe();
        }
    }
    
    public Subscription<T> Add(Subscription<T> subscription)
    {
        if (!_isUnsubscribed)
        {
            _subscriptions.Add(subscription);
        }
        return this;
    }
}
