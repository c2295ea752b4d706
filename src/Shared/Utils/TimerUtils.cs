/*
 * Runs a callback once after a delay or repeatedly at an interval, ending quietly when the token
 * is cancelled.
 */
namespace DorlaBex.Shared.Utils;

public static class TimerUtils
{
    public static async Task SetTimeout(Action callback, int timeout, CancellationToken cancellationToken = default)
    {
        try
        {
            // Cancellation during the wait is caught below, so the callback never runs and the
            // task completes normally.
            await Task.Delay(timeout, cancellationToken);
            callback();
        }
        catch (TaskCanceledException)
        {
            // Timer abgebrochen
        }
    }
    
    public static async Task SetInterval(Action callback, int interval, CancellationToken cancellationToken = default)
    {
        try
        {
            // The first call comes one interval after start; each gap is the interval plus the
            // callback's run time.
            while (!cancellationToken.IsCancellationRequested)
            {
                await Task.Delay(interval, cancellationToken);
                callback();
            }
        }
        catch (TaskCanceledException)
        {
            // Interval abgebrochen
        }
    }
}
