/*
 * Flattens awaitable queries for SelectMany-style operations. Each helper folds a source query
 * with Aggregate, starting from DeferredAsyncSequence<T>.Empty and joining on what each element
 * yields, then awaits the folded query to get a sequence of tasks. The private GetAwaiter
 * extension lets these methods write await on an IAwaitableQuery. The state classes hold their
 * inputs in public fields and cache the combining delegate on first use, so those fields must be
 * set before the async method runs. ChainStateMachine drives the same two awaits for
 * AggregateChain by hand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        /// <summary>
        /// The await on an IAwaitableQuery in AggregateAsync and FlattenAsync binds to this
        /// extension, which forwards to GetAwaiter2.
        /// </summary>
        private static TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter<T>(this IAwaitableQuery<T> query)
        {
            return query.GetAwaiter2();
        }

        private sealed partial class AggregateChain<T0, T1>
        {
            internal partial struct ChainStateMachine : IAsyncStateMachine
            {
                /// <summary>
                /// State values: -1 running, 0 suspended on the fold, 1 suspended on the folded
                /// query, -2 finished. On resume the saved awaiter is reloaded, its field cleared
                /// and State reset to -1 before GetResult.
                /// </summary>
                void IAsyncStateMachine.MoveNext()
                {
                    int state = State;
                    AggregateChain<T0, T1> owner = Owner;
                    IEnumerable<Task<T1>> result;
                    try
                    {
                        TaskAwaiter<IEnumerable<Task<T1>>> sequenceAwaiter;
                        // State 1 skips the fold and resumes straight at the second await.
                        if (state != 1)
                        {
                            TaskAwaiter<IAwaitableQuery<T1>> queryAwaiter;
                            if (state != 0)
                            {
                                // The ?? assignment creates the Accumulate delegate once per owner
                                // and reuses it afterwards.
                                queryAwaiter = Aggregate<T0, IAwaitableQuery<T1>>(owner.Source, DeferredAsyncSequence<T1>.Empty, owner.Accumulator ?? (owner.Accumulator = owner.Accumulate)).GetAwaiter();
                                if (!queryAwaiter.IsCompleted)
                                {
                                    // State and awaiter are saved before scheduling the
                                    // continuation, because MoveNext reads them when it resumes.
                                    State = 0;
                                    accumulatorAwaiter = queryAwaiter;
                                    Builder.AwaitUnsafeOnCompleted(ref queryAwaiter, ref this);
                                    return;
                                }
                            }
                            else
                            {
                                queryAwaiter = accumulatorAwaiter;
                                // Clearing the field drops the reference to the completed awaiter.
                                accumulatorAwaiter = default(TaskAwaiter<IAwaitableQuery<T1>>);
                                State = -1;
                            }
                            // If the folded query is already complete, control falls through to
                            // GetResult without suspending.
                            sequenceAwaiter = queryAwaiter.GetResult().GetAwaiter2();
                            if (!sequenceAwaiter.IsCompleted)
                            {
                                State = 1;
                                resultAwaiter = sequenceAwaiter;
                                Builder.AwaitUnsafeOnCompleted(ref sequenceAwaiter, ref this);
                                return;
                            }
                        }
                        else
                        {
                            sequenceAwaiter = resultAwaiter;
                            resultAwaiter = default(TaskAwaiter<IEnumerable<Task<T1>>>);
                            State = -1;
                        }
                        result = sequenceAwaiter.GetResult();
                    }
                    catch (Exception exception)
                    {
                        // An exception from the fold or from either await faults the builder's
                        // task, and State -2 marks the machine as done.
                        State = -2;
                        Builder.SetException(exception);
                        return;
                    }
                    State = -2;
                    Builder.SetResult(result);
                }

                [System.Diagnostics.DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                    Builder.SetStateMachine(stateMachine);
                }
            }
        }

        /// <summary>
        /// SelectMany state for a selector that returns a plain IEnumerable; Combine reads Selector
        /// for each element, so it must be set before AggregateAsync.
        /// </summary>
        private sealed class SelectManyEnumerableState<T0, T1>
        {
            public IAwaitableQuery<T0> Source;
            public Func<T0, IEnumerable<T1>> Selector;
            public Func<IAwaitableQuery<T1>, T0, IAwaitableQuery<T1>> Accumulator;
            public SelectManyEnumerableState()
            {
            }
            internal async Task<IEnumerable<Task<T1>>> AggregateAsync()
            {
                // The first await yields the folded query and the second awaits that query through
                // the GetAwaiter extension.
                IAwaitableQuery<T1> query = await Aggregate<T0, IAwaitableQuery<T1>>(Source, DeferredAsyncSequence<T1>.Empty, Accumulator ?? (Accumulator = Combine));
                return await query;
            }
            internal IAwaitableQuery<T1> Combine(IAwaitableQuery<T1> a, T0 b)
            {
                // Selector runs once per source element, in the order Aggregate passes them.
                return ConcatEnumerable<T1>(a, Selector(b));
            }
        }

        /// <summary>
        /// Same path as SelectManyEnumerableState, but each selector result is a
        /// Task&lt;IEnumerable&lt;T1&gt;&gt; and is joined with ConcatTask.
        /// </summary>
        private sealed class SelectManyAsyncState<T0, T1>
        {
            public IAwaitableQuery<T0> Source;
            public Func<T0, Task<IEnumerable<T1>>> Selector;
            public Func<IAwaitableQuery<T1>, T0, IAwaitableQuery<T1>> Accumulator;
            public SelectManyAsyncState()
            {
            }
            internal async Task<IEnumerable<Task<T1>>> AggregateAsync()
            {
                IAwaitableQuery<T1> query = await Aggregate<T0, IAwaitableQuery<T1>>(Source, DeferredAsyncSequence<T1>.Empty, Accumulator ?? (Accumulator = Combine));
                return await query;
            }
            internal IAwaitableQuery<T1> Combine(IAwaitableQuery<T1> a, T0 b)
            {
                return ConcatTask<T1>(a, Selector(b));
            }
        }

        /// <summary>
        /// Flattens a query of IEnumerable&lt;T0&gt; with no selector.
        /// </summary>
        private sealed class EnumerableFlattener<T0>
        {
            public IAwaitableQuery<IEnumerable<T0>> Source;
            public EnumerableFlattener()
            {
            }
            internal async Task<IEnumerable<Task<T0>>> FlattenAsync()
            {
                // The lambda is static and captures nothing, so no Accumulator field is needed to
                // cache it.
                IAwaitableQuery<T0> query = await Aggregate<IEnumerable<T0>, IAwaitableQuery<T0>>(Source, DeferredAsyncSequence<T0>.Empty, static (IAwaitableQuery<T0> a, IEnumerable<T0> b) => ConcatEnumerable<T0>(a, b));
                return await query;
            }
        }

        private sealed partial class FlattenClosure<T0>
        {
            public IAwaitableQuery<IAwaitableQuery<T0>> Source;
            public FlattenClosure()
            {
            }
        }
    }
}
