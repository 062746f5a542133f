/*
 * Private state holders back async query operators: most await a source query's task sequence and
 * append a second query, a plain sequence or values from a later task, and one skips a consumed
 * prefix. EnumerationState steps an enumerator with an awaitable Current, keeping Finished and the
 * last value across calls. Inputs are awaited one after another, and results are deferred LINQ
 * sequences whose tasks are not awaited here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal {
    static internal partial class AsyncSequenceHelpers {
        sealed private partial class EnumerationState<T0> {
            internal async Task<T0> SearchAsync() {
                T0 value = default;
                try {
                    // Advance runs on the thread pool through Task.Run, and its result is stored
                    // as Finished before Current is awaited.
                    this.Finished = await TaskExtensions.ConfigureAwaitFalse<bool>(Task.Run<bool>(this.Advance));
                    value = await this.Enumerator.Current;
                    // The return value is read before the finally block runs, so a caller gets the
                    // Current held before this call, while the newly awaited value is kept for the
                    // next one.
                    return this.Current;
                }
                finally {
                    if (this.Finished)
                        this.Current = value;
                }
            }
            internal bool Advance() {
                return SingletonHolder0944.cnnb(this.Enumerator);
            }
            internal bool IsFound() {
                return this.Finished;
            }
            internal void DisposeTasks() {
                SingletonHolder0954.cnnd(this.Enumerator);
            }
        }
        sealed private class ConcatState<T0> {
            public IAwaitableQuery<T0> FirstSource;
            public IAwaitableQuery<T0> SecondSource;
            internal async Task<IEnumerable<Task<T0>>> ConcatAsync() {
                // The second query is awaited only after the first has produced its sequence.
                IEnumerable<Task<T0>> firstTasks = await new QueryAwaitable<IEnumerable<Task<T0>>>(this.FirstSource.GetAwaiter2());
                IEnumerable<Task<T0>> secondTasks = await new QueryAwaitable<IEnumerable<Task<T0>>>(this.SecondSource.GetAwaiter2());
                return firstTasks.Concat(secondTasks);
            }
        }
        sealed private class ConcatEnumerableState<T0> {
            public IAwaitableQuery<T0> Source;
            public IEnumerable<T0> Values;
            internal async Task<IEnumerable<Task<T0>>> WrapAsync() {
                IEnumerable<Task<T0>> tasks = await new QueryAwaitable<IEnumerable<Task<T0>>>(this.Source.GetAwaiter2());
                // Select is deferred, so Values is enumerated only when the returned sequence is.
                return tasks.Concat(this.Values.Select(value => TaskExtensions.ToTask<T0>(value)));
            }
        }
        sealed private class ConcatLazyTaskSources<T0> {
            public IAwaitableQuery<T0> Source;
            public Task<IEnumerable<T0>> ValuesTask;
            internal async Task<IEnumerable<Task<T0>>> ConcatLazyAsync() {
                IEnumerable<Task<T0>> tasks = await new QueryAwaitable<IEnumerable<Task<T0>>>(this.Source.GetAwaiter2());
                IEnumerable<T0> values = await TaskExtensions.ConfigureAwaitFalse<IEnumerable<T0>>(this.ValuesTask);
                return tasks.Concat(values.Select(value => TaskExtensions.ToTask<T0>(value)));
            }
        }
        sealed private partial class BufferState<T0> {
            public IAwaitableQuery<T0> Source;
            public bool Completed;
            public int Index;
            internal async Task<IEnumerable<Task<T0>>> GetTaskSequenceAsync() {
                // Skip drops the first Index tasks; with five tasks and Index 3, the last two
                // remain.
                IEnumerable<Task<T0>> rest = (await this.Source.GetAwaiter2()).Skip(this.Index);
                // When Completed, the remainder is copied into a list, so later enumeration
                // doesn't re-run Skip over the source.
                return this.Completed ? rest.ToList() : rest;
            }
        }
    }
}
