/*
 * Base of the push streams. It keeps a list of observers: Subscribe adds an observer at most once
 * and returns a Subscription that can remove it, and Next, Error and Complete forward to each
 * registered observer. Complete also empties the list, so later calls reach no one until new
 * observers subscribe. Pipe chains operator functions that each take the previous stream.
 */
namespace DorlaBex.Shared.Reactive;

public abstract class Observable<T>
{
    protected readonly List<Observer<T>> Observers = new();

    public Subscription<T> Subscribe(Observer<T> observer)
    {
        // Observer does not override equality, so this check compares references: the same
        // instance is registered only once, but each Subscribe call still returns a new
        // Subscription.
        if (!Observers.Contains(observer))
        {
            Observers.Add(observer);
        }
        
        return new Subscription<T>(this, observer);
    }

    public void Unsubscribe(Observer<T> observer)
    {
        Observers.Remove(observer);
    }
    
    public virtual Observable<T> Next(T data)
    {
        // Iterates a copy, so an observer that subscribes or unsubscribes during OnNext does not
        // change the loop in progress.
        foreach (var observer in Observers.ToArray())
        {
            observer.OnNext(data);
        }
        return this;
    }
    
    public virtual Observable<T> Error(Exception error)
    {
        foreach (var observer in Observers)
        {
            observer.OnError(error);
        }
        
        return this;
    }

    public virtual void Complete()
    {
        foreach (var observer in Observers)
        {
            observer.OnCompleted();
        }
        // Clearing after the callbacks means every observer gets OnCompleted once and is then
        // dropped.
        Observers.Clear();
    }

    public Observable<TR> Pipe<TR>(params Func<Observable<T>, Observable<TR>>[] operators)
    {
        // Each operator receives the previous output cast back to Observable<T>. When TR differs
        // from T that cast yields null, so any later operator receives null. With no operators,
        // the method returns null.
        var current = (Observable<T>)this;
        Observable<TR>? result = null;

        foreach (var op in operators)
        {
            result = op(current);
            current = result as Observable<T>;
        }

        return result!;
    }
}
