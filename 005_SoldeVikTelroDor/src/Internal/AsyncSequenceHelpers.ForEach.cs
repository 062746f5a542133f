/*
 * Helpers that turn a query yielding a sequence of tasks into per-item continuations.
 * AsyncChainClosure and ForEachAsyncState await the query, then map each task through Task.Run
 * into a wrapper that awaits it, runs Callback or AsyncAction on the result, and passes the same
 * value on. ListTaskRunner awaits the tasks one by one and appends each result to the caller's
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        private sealed partial class AsyncChainClosure<T0>
        {
            internal Task<T0> SelectAsync(Task<T0> task)
            {
                return Task.Run(new SelectClosure<T0> { Owner = this, Pending = task }.ExecuteAsync);
            }

            internal async Task<IEnumerable<Task<T0>>> ProcessAsync()
            {
                IEnumerable<Task<T0>> tasks = await Source.GetAwaiter2();
                // Select is deferred, so no Task.Run starts until the caller enumerates the
                // result, and enumerating twice starts every wrapper twice.
                return tasks.Select(SelectAsync);
            }
        }

        private sealed class SelectClosure<T>
        {
            public Task<T> Pending;
            public AsyncChainClosure<T> Owner;

            internal async Task<T> ExecuteAsync()
            {
                T result = await Pending.ConfigureAwaitFalse();
                Owner.Callback(result);
                return result;
            }
        }

        private sealed class ForEachAsyncState<T>
        {
            public IAwaitableQuery<T> Source;
            public Func<T, Task> AsyncAction;

            internal async Task<IEnumerable<Task<T>>> ProjectAsync()
            {
                IEnumerable<Task<T>> tasks = await Source.GetAwaiter2();
                return tasks.Select(SelectAsync);
            }

            internal Task<T> SelectAsync(Task<T> task)
            {
                return Task.Run(new TaskProjectionClosure<T> { Owner = this, Pending = task }.ExecuteAsync);
            }
        }

        private sealed class TaskProjectionClosure<T>
        {
            public Task<T> Pending;
            public ForEachAsyncState<T> Owner;

            internal async Task<T> ExecuteAsync()
            {
                T result = await Pending.ConfigureAwaitFalse();
                // The returned task completes only after AsyncAction finishes, and a throwing
                // action faults it.
                await Owner.AsyncAction(result).ConfigureAwait(false);
                return result;
            }
        }

        private sealed partial class ListTaskRunner<T0>
        {
            public IAwaitableQuery<T0> source;

            internal async Task ProcessAsync(List<T0> items)
            {
                // Awaiting in order keeps list order equal to sequence order; a faulted task ends
                // the loop with earlier results already added.
                foreach (Task<T0> task in await source.GetAwaiter2())
                {
                    items.Add(await task.ConfigureAwaitFalse());
                }
            }
        }
    }
}
