/*
 * Extension methods that turn an awaitable query into a result: a first-match search with a plain
 * or an async predicate, an array, or a dictionary. Each one awaits the query's awaiter through
 * AsAwaitable, which wraps it in a QueryAwaitable. The first-match methods first test the awaited
 * result when it is an AsyncItemSequence. If that does not match, they await the tasks from Buffer
 * one by one, in order, and return default when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static partial class AsyncSequenceHelpers {
    /// <summary>
    /// A null predicate matches anything, so an item-sequence result is returned at once without
    /// calling Buffer.
    /// </summary>
    public static async Task<TSource> FirstOrDefaultAsync<TSource>(
        this IAwaitableQuery<TSource> source,
        Func<TSource, bool> predicate) {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        var value = (await AsAwaitable(source.GetAwaiter2())) as AsyncItemSequence<TSource>;
        if (value != null && (predicate == null || predicate(value.Value)))
            return value.Value;

        // The second argument is 1 only when an item-sequence value was already tested and
        // rejected; otherwise it is 0.
        var tasks = await AsAwaitable(Buffer(source, value != null ? 1 : 0, true).GetAwaiter2());
        foreach (var t in tasks) {
            // Tasks are awaited one at a time, so tasks after the first match are never awaited.
            if (predicate == null)
                return await TaskExtensions.ConfigureAwaitFalse(t);

            var item = await TaskExtensions.ConfigureAwaitFalse(t);
            if (predicate(item))
                return t.Result;
        }

        return default;
    }

    /// <summary>
    /// Unlike the plain overload, a null predicate throws here instead of matching everything.
    /// </summary>
    public static async Task<TSource> FirstOrDefaultAsync<TSource>(
        this IAwaitableQuery<TSource> source,
        Func<TSource, Task<bool>> asyncPredicate) {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (asyncPredicate == null)
            throw new ArgumentNullException(nameof(asyncPredicate));

        var value = (await AsAwaitable(source.GetAwaiter2())) as AsyncItemSequence<TSource>;
        var matched = value != null;
        // The predicate is called only when the result is an item sequence; this avoids
        // dereferencing a null value.
        if (matched)
            matched = await TaskExtensions.ConfigureAwaitFalse(asyncPredicate(value.Value));
        if (matched)
            return value.Value;

        var tasks = await AsAwaitable(Buffer(source, value != null ? 1 : 0, true).GetAwaiter2());
        foreach (var t in tasks) {
            var item = await TaskExtensions.ConfigureAwaitFalse(t);
            if (!await TaskExtensions.ConfigureAwaitFalse(asyncPredicate(item)))
                continue;

            return t.Result;
        }

        return default;
    }

    public static async Task<TSource[]> ToArray<TSource>(
        this IAwaitableQuery<TSource> source) {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        // The list is filled by ToList and then copied into an array.
        return (await TaskExtensions.ConfigureAwaitFalse<System.Collections.Generic.List<TSource>>(
                ToList(source)))
            .ToArray();
    }

    public static async Task<IDictionary<TKey, TElement>> ToDictionary<TSource, TKey, TElement>(
        this IAwaitableQuery<TSource> source,
        Func<TSource, TKey> keySelector,
        Func<TSource, TElement> valueSelector) {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (keySelector == null)
            throw new ArgumentNullException(nameof(keySelector));
        if (valueSelector == null)
            throw new ArgumentNullException(nameof(valueSelector));

        // A duplicate key makes Add throw, and the whole returned task faults.
        var dictionary = new Dictionary<TKey, TElement>();
        var tasks = await AsAwaitable(source.GetAwaiter2());
        foreach (var task in tasks) {
            var value = await TaskExtensions.ConfigureAwaitFalse(task);
            dictionary.Add(keySelector(value), valueSelector(value));
        }

        return dictionary;
    }

    private static QueryAwaitable<TResult> AsAwaitable<TResult>(TaskAwaiter<TResult> awaiter) {
        return new QueryAwaitable<TResult>(awaiter);
    }
}
