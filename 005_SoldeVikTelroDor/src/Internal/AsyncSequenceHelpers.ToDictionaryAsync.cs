/*
 * Collects an awaitable query of tasks into a dictionary. It first waits for the query itself to
 * finish. It then awaits each resulting task in turn and awaits the key and value selectors on its
 * item before adding the pair.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        public static async Task<IDictionary<TKey, TValue>> ToDictionaryAsync<T, TKey, TValue>(
            this IAwaitableQuery<T> source,
            Func<T, Task<TKey>> keySelector,
            Func<T, Task<TValue>> valueSelector)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (keySelector == null)
                throw new ArgumentNullException(nameof(keySelector));
            if (valueSelector == null)
                throw new ArgumentNullException(nameof(valueSelector));

            var result = new Dictionary<TKey, TValue>();

            var sourceAwaiter = source.GetAwaiter2();
            // When the awaiter is not yet done, a TaskCompletionSource turns its completion
            // callback into a task that can be awaited, so GetResult is read only after the query
            // has finished.
            if (!sourceAwaiter.IsCompleted)
            {
                var completion = new TaskCompletionSource<bool>();
                sourceAwaiter.OnCompleted(() => completion.SetResult(true));
                await completion.Task;
            }
            IEnumerable<Task<T>> tasks = sourceAwaiter.GetResult();

            foreach (Task<T> task in tasks)
            {
                T item = await TaskExtensions.ConfigureAwaitFalse(task);
                // Add throws on a duplicate or null key, and the key selector is awaited before
                // the value selector; items go one at a time, so any failing task or selector ends
                // the whole call.
                result.Add(
                    await TaskExtensions.ConfigureAwaitFalse(keySelector(item)),
                    await TaskExtensions.ConfigureAwaitFalse(valueSelector(item)));
            }

            return result;
        }
    }
}
