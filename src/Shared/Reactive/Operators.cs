namespace DorlaBex.Shared.Reactive
{
    /// <summary>
    /// Each operator subscribes to its source once, when it is called, and returns a fresh subject.
    /// Values emitted before that are not replayed.
    /// </summary>
    public static class Operators
    {
        /// <summary>
        /// Applies a mapping function to each item emitted by the observable
        /// </summary>
        public static Observable<TResult> Map<TSource, TResult>(this Observable<TSource> source,
            Func<TSource, TResult> selector)
        {
            // Errors and completion from the source pass straight through to the result.
            var result = new Subject<TResult>();

            source.Subscribe(new Observer<TSource>(
                value => result.Next(selector(value)),
                error => result.Error(error),
                () => result.Complete()));

            return result;
        }
        
        /// <summary>
        /// Filters items emitted by the observable based on a predicate
        /// </summary>
        public static Observable<T> Filter<T>(this Observable<T> source, Func<T, bool> predicate)
        {
            var result = new Subject<T>();

            source.Subscribe(new Observer<T>(value =>
                {
                    if (predicate(value)) 
                        result.Next(value);
                }, error => result.Error(error),
                () => result.Complete()));

            return result;
        }

        /// <summary>
        /// Takes the first 'count' items emitted by the observable
        /// </summary>
        public static Observable<T> Take<T>(this Observable<T> source, int count)
        {
            var result = new Subject<T>();
            // The counter lives in the closure, so every subscriber of the returned subject shares
            // one count.
            var taken = 0;

            source.Subscribe(new Observer<T>(value =>
            {
                // With count 3, the third value is emitted, then Complete clears the result's
                // observers, so later values reach nobody.
                if (taken < count)
                {
                    result.Next(value);
                    taken++;
                }

                if (taken == count)
                {
                    result.Complete();
                }
            }, error => result.Error(error), () => result.Complete()));

            return result;
        }
        
        /// <summary>
        /// Skips the first 'count' items emitted by the observable
        /// </summary>
        public static Observable<T> Skip<T>(this Observable<T> source, int count)
        {
            var result = new Subject<T>();
            // With count 2, the first two values are counted and dropped; the third and later
            // values pass.
            var skipped = 0;

            source.Subscribe(new Observer<T>(value =>
            {
                if (skipped >= count)
                    result.Next(value);
                else
                    skipped++;
            }, error => result.Error(error), () => result.Complete()));

            return result;
        }

        /// <summary>
        /// Emits only distinct values based on a key selector
        /// </summary>
        public static Observable<T> Distinct<T>(this Observable<T> source, Func<T, object>? keySelector = null)
        {
            var result = new Subject<T>();
            // Keys are remembered for as long as the operator lives, so memory grows with each new
            // key.
            var seenValues = new HashSet<object>();

            source.Subscribe(new Observer<T>(value =>
            {
                var key = keySelector != null ? keySelector(value) : value;

                // Null keys are never emitted. A repeated key is dropped even if the value itself
                // differs.
                if (key != null && seenValues.Add(key))
                    result.Next(value);
            }, error => result.Error(error), () => result.Complete()));

            return result;
        }

        /// <summary>
        /// Accumulates the values emitted by the observable and emits the accumulated value after each item,
        /// keeping it as the current value of the resulting subject
        /// </summary>
        public static Observable<TResult> Reduce<T, TResult>(this Observable<T> source,
            Func<TResult, T, TResult> accumulator, TResult seed)
        {
            // A BehaviorSubject holds the running total, so GetValue returns the seed before any
            // item arrives. With seed 0 and summing, items 2 then 3 emit 2 then 5.
            var result = new BehaviorSubject<TResult>(seed);

            source.Subscribe(new Observer<T>(
                value =>
                {
                    // The captured seed parameter carries the running total from one call to the
                    // next.
                    seed = accumulator(seed, value);
                    result.Next(seed);
                }, error => result.Error(error),
                () => result.Complete()));

            return result;
        }
        
        /// <summary>
        /// Similar to reduce, but without keeping the current accumulated value
        /// </summary>
        public static Observable<TResult> Scan<T, TResult>(this Observable<T> source,
            Func<TResult, T, TResult> accumulator, TResult seed)
        {
            // A plain Subject emits each running value but cannot be read afterwards.
            var result = new Subject<TResult>();

            source.Subscribe(new Observer<T>(value =>
            {
                seed = accumulator(seed, value);
                result.Next(seed);
            }, error => result.Error(error), () => result.Complete()));

            return result;
        }

        /// <summary>
        /// Mmerges multiple observables into one
        /// </summary>
        public static Observable<T> Merge<T>(params Observable<T>[] sources)
        {
            var result = new Subject<T>();
            // Completes only after every source has completed. With no sources it never completes.
            var completedCount = 0;

            foreach (var source in sources)
            {
                source.Subscribe(new Observer<T>(
                    value => result.Next(value),
                    error => result.Error(error),
                    () =>
                    {
                        completedCount++;
                        if (completedCount == sources.Length)
                        {
                            result.Complete();
                        }
                    }));
            }

            return result;
        }

        /// <summary>
        /// Executes side-effect actions for each element, error, or completion, without altering the data flow 
        /// </summary>
        public static Observable<T> Tap<T>(this Observable<T> source,
            Action<T> onNext, Action<Exception>? onError = null, Action? onCompleted = null)
        {
            var result = new Subject<T>();

            // The side effect runs before forwarding. If it throws, the value is not forwarded and
            // the error path runs instead.
            source.Subscribe(new Observer<T>(value =>
            {
                onNext?.Invoke(value);
                result.Next(value);
            }, error =>
            {
                onError?.Invoke(error);
                result.Error(error);
            }, () =>
            {
                onCompleted?.Invoke();
                result.Complete();
            }));

            return result;
        }
        
        /// <summary>
        /// Switches to a new inner observable and unsubscribes the previous one
        /// </summary>
        public static Observable<TResult> SwitchMap<TSource, TResult>(this Observable<TSource> source,
            Func<TSource, Observable<TResult>> selector)
        {
            var result = new Subject<TResult>();
            Subscription<TResult>? innerSubscription = null;

            source.Subscribe(new Observer<TSource>(value =>
            {
                // The previous inner subscription is dropped before the selector runs, so later
                // values from an old inner observable are not forwarded.
                innerSubscription?.Unsubscribe();

                var innerObservable = selector(value);
                innerSubscription = innerObservable.Subscribe(new Observer<TResult>(
                    innerValue => result.Next(innerValue),
                    error => result.Error(error),
                    () => { /* Do nothing, inner complete does not propagate */ }
                ));
            }, error => result.Error(error), () => { result.Complete(); }));

            return result;
        }
    }
}
