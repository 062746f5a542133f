/*
 * Builds filtering, flattening and tree-expansion steps over awaitable queries whose results are
 * sequences of tasks. Small closure classes hold a selector, predicate or combiner so that helper
 * methods can pass them on as delegates. Synchronous delegates are wrapped into tasks where
 * needed. The filter path awaits the source and scans for the first item the predicate accepts. It
 * then hands its FilteredEnumerationState to a new AsyncItemSequence, which pulls later matches
 * from the same enumerator through NextAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        private sealed partial class FlattenClosure<T0>
        {
            /// <summary>
            /// Folds every query in Source into one with repeated Concat, starting from the empty
            /// sequence, so an empty Source yields an empty result.
            /// </summary>
            internal async Task<IEnumerable<Task<T0>>> FlattenAsync()
            {
                IAwaitableQuery<T0> merged = await Aggregate<IAwaitableQuery<T0>, IAwaitableQuery<T0>>(
                    Source,
                    DeferredAsyncSequence<T0>.Empty,
                    (a, b) => Concat<T0>(a, b));
                return await new QueryAwaitable<IEnumerable<Task<T0>>>(merged.GetAwaiter2());
            }
        }

        private sealed class DescendantSelector<T0> where T0 : class
        {
            public Func<T0, IEnumerable<T0>> Selector;

            /// <summary>
            /// Puts a itself first, then whatever EnumerableExtensions.Descendants gathers from
            /// Selector(a) using the same Selector.
            /// </summary>
            internal IEnumerable<T0> SelfAndDescendants(T0 a) => Enumerable.Concat<T0>(new T0[] { a }, EnumerableExtensions.Descendants<T0>(this.Selector(a), this.Selector));
        }

        private sealed class ExpandAsyncState<T0> where T0 : class
        {
            public Func<T0, IAwaitableQuery<T0>> Selector;

            internal IAwaitableQuery<T0> BuildTree(T0 a) => Concat<T0>(ToAsyncSequence<T0>(new T0[] { a }, false), ExpandAsync<T0>(this.Selector(a), this.Selector));
        }

        private sealed class AsyncPredicateAdapter<T0>
        {
            public Func<T0, bool> Predicate;

            /// <summary>
            /// Lifts a synchronous predicate into the Task&lt;bool&gt; shape used by
            /// AsyncFilterClosure.Predicate.
            /// </summary>
            internal Task<bool> EvaluateAsync(T0 a) => TaskExtensions.ToTask<bool>(this.Predicate(a));
        }

        private sealed class AsyncFilterClosure<T0>
        {
            public IAwaitableQuery<T0> Source;

            public Func<T0, Task<bool>> Predicate;

            internal async Task<IEnumerable<Task<T0>>> FilterAsync()
            {
                // The cursor outlives this call because the returned sequence's delegates capture
                // it, so all scan state lives on the cursor.
                FilteredEnumerationState<T0> cursor = new FilteredEnumerationState<T0>();
                cursor.Owner = this;
                IEnumerable<Task<T0>> tasks = await new QueryAwaitable<IEnumerable<Task<T0>>>(this.Source.GetAwaiter2());
                cursor.Current = default(T0);
                cursor.Exhausted = false;
                cursor.Enumerator = tasks.GetEnumerator();
                cursor.Head = tasks as AsyncItemSequence<T0>;
                // When the source is an AsyncItemSequence, its head value is available without
                // awaiting, so it is tested first.
                if (cursor.Head != null)
                {
                    Func<T0, Task<bool>> predicate = this.Predicate;
                    T0 first;
                    cursor.Current = first = cursor.Head.Value;
                    if (await TaskExtensions.ConfigureAwaitFalse<bool>(predicate(first)))
                    {
                        cursor.Current = cursor.Head.Value;
                        // Here Exhausted being true means that a match is held in Current, not
                        // that the source is used up.
                        cursor.Exhausted = true;
                    }
                    else
                    {
                        // Steps the enumerator once past the rejected head and clears Head, so the
                        // loop below starts at the following element.
                        cursor.Enumerator.MoveNext();
                        await TaskExtensions.ConfigureAwaitFalse<T0>(cursor.Enumerator.Current);
                        cursor.Head = null;
                    }
                }
                if (!cursor.Exhausted)
                {
                    while (cursor.Enumerator.MoveNext())
                    {
                        Func<T0, Task<bool>> predicate = this.Predicate;
                        T0 item = await TaskExtensions.ConfigureAwaitFalse<T0>(cursor.Enumerator.Current);
                        cursor.Current = item;
                        if (await TaskExtensions.ConfigureAwaitFalse<bool>(predicate(item)))
                        {
                            cursor.Exhausted = true;
                            break;
                        }
                    }
                }
                // No item matched, or the source was empty, so the filtered result is empty.
                if (!cursor.Exhausted)
                {
                    return Enumerable.Empty<Task<T0>>();
                }
                // The first match becomes the head value, and later items come from NextAsync on
                // the same cursor.
                return new AsyncItemSequence<T0>(cursor.Current, new Func<Task<T0>>(cursor.NextAsync), new Func<bool>(cursor.IsExhausted), new Action(cursor.Dispose));
            }
        }

        private sealed class FilteredEnumerationState<T0>
        {
            public AsyncItemSequence<T0> Head;

            public IEnumerator<Task<T0>> Enumerator;

            public bool Exhausted;

            public T0 Current;

            public AsyncFilterClosure<T0> Owner;

            /// <summary>
            /// Returns the match already held in Current, and before returning scans ahead for the
            /// next match, which the finally block stores. Example with items 1, 2, 3, 4 and an
            /// even-number predicate: FilterAsync holds 2. The first call finds 4 and returns 2.
            /// The second finds nothing, returns 4 and leaves IsExhausted false.
            /// </summary>
            internal async Task<T0> NextAsync()
            {
                T0 item = default(T0);
                try
                {
                    // Head is still set only when the head itself matched in FilterAsync and was
                    // never stepped over, so it is skipped once here.
                    if (this.Head != null)
                    {
                        this.Enumerator.MoveNext();
                        await TaskExtensions.ConfigureAwaitFalse<T0>(this.Enumerator.Current);
                        this.Head = null;
                    }
                    this.Exhausted = false;
                    while (this.Enumerator.MoveNext())
                    {
                        Func<T0, Task<bool>> predicate = this.Owner.Predicate;
                        T0 value = await TaskExtensions.ConfigureAwaitFalse<T0>(this.Enumerator.Current);
                        item = value;
                        if (await TaskExtensions.ConfigureAwaitFalse<bool>(predicate(value)))
                        {
                            this.Exhausted = true;
                            break;
                        }
                    }
                    return this.Current;
                }
                finally
                {
                    // Current changes only when a new match was found, so an empty scan leaves the
                    // last match in place.
                    if (this.Exhausted)
                    {
                        this.Current = item;
                    }
                }
            }

            internal bool IsExhausted() => this.Exhausted;

            internal void Dispose() => this.Enumerator.Dispose();
        }

        private sealed class AggregateState<T0, T1>
        {
            public Func<T1, T0, T1> Combiner;

            internal Task<T1> CombineAsync(T1 a, T0 b) => TaskExtensions.ToTask<T1>(this.Combiner(a, b));
        }

        private sealed partial class AsyncChainClosure<T0>
        {
            public IAwaitableQuery<T0> Source;

            public Action<T0> Callback;

            public Func<Task<T0>, Task<T0>> Transform;
        }

        /// <summary>
        /// Wraps a TaskAwaiter so that an awaiter returned by GetAwaiter2 can be used directly in
        /// an await expression.
        /// </summary>
        private readonly struct QueryAwaitable<TResult>
        {
            private readonly TaskAwaiter<TResult> awaiter;

            public QueryAwaitable(TaskAwaiter<TResult> awaiter)
            {
                this.awaiter = awaiter;
            }

            public TaskAwaiter<TResult> GetAwaiter() => this.awaiter;
        }
    }
}
