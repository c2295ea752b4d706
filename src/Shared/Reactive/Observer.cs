/*
 * Wraps three callbacks. OnNext runs onNext and hands any exception it throws to onError, or drops
 * the exception when no onError was given. OnError and OnCompleted call their callbacks only when
 * present.
 */
namespace DorlaBex.Shared.Reactive;

public class Observer<T>(Action<T> onNext, Action<Exception>? onError = null, Action? onCompleted = null)
{
    public void OnNext(T value)
    {
        try
        {
            onNext(value);
        }
        catch (Exception ex)
        {
            onError?.Invoke(ex);
        }
    }
    
    public void OnError(Exception error)
    {
        onError?.Invoke(error);
    }

    public void OnCompleted()
    {
        onCompleted?.Invoke();
    }
}
