/*
 * Observable that remembers its latest value. Next stores the value and then pushes it to the
 * observers registered at that moment. GetValue returns the stored value, which is the
 * constructor's initial value until the first Next. Subscribing does not replay the stored value
 * to the new observer.
 */
namespace DorlaBex.Shared.Reactive;

public class BehaviorSubject<T>(T initialValue) : Observable<T>
{
    private T _value = initialValue;

    public override Observable<T> Next(T value)
    {
        _value = value;
        
        foreach (var observer in Observers)
        {
            observer.OnNext(_value);
        }

        return this;
    }

    public T GetValue() => _value;
}
