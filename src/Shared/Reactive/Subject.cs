/*
 * Stream that keeps no value. Next pushes the data only to the observers registered at that
 * moment, looping over the live list rather than a copy.
 */
namespace DorlaBex.Shared.Reactive
{
    public class Subject<T> : Observable<T>
    {
        public override Observable<T> Next(T data)
        {
            foreach (var observer in Observers)
            {
                observer.OnNext(data);
            }

            return this;
        }
    }
}
