/*
 * Turns an awaitable sequence of tasks into a sequence of projected tasks. SelectPlan and
 * SelectAwaitedState each await their source once, then map every inner task through a delegate
 * that starts thread-pool work. That work, carried by SelectTaskContext or SelectTaskAwaitContext,
 * awaits the inner task and applies a synchronous or asynchronous value selector. Each async
 * method is a struct state machine driven by AsyncTaskMethodBuilder: State -1 means running, a
 * non-negative value marks which await is pending, and -2 marks completion. AggregateChain builds
 * a single query by concatenating each source item's selected query onto an accumulated one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        private sealed partial class SelectPlan<T0, T1>
        {
            /// <summary>
            /// Start runs the first MoveNext synchronously on the caller's thread. If the source is
            /// already complete, the returned task has finished before this method returns;
            /// otherwise it completes when the source does.
            /// </summary>
            internal Task<IEnumerable<Task<T1>>> SelectTasksAsync()
            {
                // The struct stays on the stack until the first incomplete await, when the builder
                // moves it to the heap, so every field must be set before Start is called.
                SelectTasksStateMachine stateMachine = default;
                stateMachine.Builder = AsyncTaskMethodBuilder<IEnumerable<Task<T1>>>.Create();
                stateMachine.Owner = this;
                // -1 tells MoveNext this is the first entry, so it fetches a fresh source awaiter
                // instead of restoring a saved one.
                stateMachine.State = -1;
                stateMachine.Builder.Start(ref stateMachine);
                return stateMachine.Builder.Task;
            }

            /// <summary>
            /// Each inner task gets its own context object. Task.Run with a
            /// Func&lt;Task&lt;T1&gt;&gt; unwraps, so the returned task completes with the selected
            /// value, not with a nested task. The selector therefore runs on a thread-pool thread,
            /// not on the thread that enumerates the results.
            /// </summary>
            internal Task<T1> SelectOnThreadPool(Task<T0> task)
            {
                return Task.Run<T1>(new Func<Task<T1>>(new SelectTaskContext<T0, T1>
                {
                    Owner = this,
                    InnerTask = task
                }.RunSelector));
            }

            [StructLayout(LayoutKind.Auto)]
            internal struct SelectTasksStateMachine : IAsyncStateMachine
            {
                /// <summary>
                /// -1 running or not yet started, 0 suspended on the source await, -2 finished;
                /// MoveNext branches on it to resume at the right point.
                /// </summary>
                public int State;

                public AsyncTaskMethodBuilder<IEnumerable<Task<T1>>> Builder;

                public SelectPlan<T0, T1> Owner;

                /// <summary>
                /// Keeps the pending awaiter across the suspension, because the local copy is gone
                /// once MoveNext returns.
                /// </summary>
                private TaskAwaiter<IEnumerable<Task<T0>>> sourceAwaiter;

                void IAsyncStateMachine.MoveNext()
                {
                    int state = this.State;
                    SelectPlan<T0, T1> owner = this.Owner;
                    IEnumerable<Task<T1>> result;
                    try
                    {
                        TaskAwaiter<IEnumerable<Task<T0>>> awaiter;
                        // Any state other than 0 is a first entry, so the awaiter for the source's
                        // task sequence is obtained here.
                        if (state != 0)
                        {
                            awaiter = owner.source.GetAwaiter2();
                            if (!awaiter.IsCompleted)
                            {
                                // State and awaiter are stored before registering the
                                // continuation, since that continuation may call MoveNext again at
                                // once on another thread.
                                this.State = 0;
                                this.sourceAwaiter = awaiter;
                                this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                        }
                        else
                        {
                            awaiter = this.sourceAwaiter;
                            // Clearing the field stops the saved awaiter from referencing the
                            // completed task.
                            this.sourceAwaiter = default(TaskAwaiter<IEnumerable<Task<T0>>>);
                            this.State = -1;
                        }
                        // A source failure is rethrown here, and the catch turns it into a failed
                        // result task.
                        IEnumerable<Task<T0>> tasks = awaiter.GetResult();
                        Func<Task<T0>, Task<T1>> asyncSelector = owner.asyncSelector;
                        // The projection delegate is created on first use and stored on the owner,
                        // so later runs reuse that same instance.
                        if (asyncSelector == null)
                        {
                            asyncSelector = owner.asyncSelector = new Func<Task<T0>, Task<T1>>(owner.SelectOnThreadPool);
                        }
                        // Select is deferred: no inner task is projected and no thread-pool work
                        // starts until the result is enumerated, and a second enumeration starts
                        // the work again. For a source of three tasks, one full enumeration yields
                        // three new Task<T1> values, one Task.Run each.
                        result = Enumerable.Select(tasks, asyncSelector);
                    }
                    catch (Exception exception)
                    {
                        // The machine is marked finished before the builder completes the returned
                        // task with the exception.
                        this.State = -2;
                        this.Builder.SetException(exception);
                        return;
                    }
                    this.State = -2;
                    this.Builder.SetResult(result);
                }

                /// <summary>
                /// Called by the builder when it moves the struct to the heap, so the builder keeps
                /// a reference to that heap copy.
                /// </summary>
                [DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                    this.Builder.SetStateMachine(stateMachine);
                }
            }
        }

        /// <summary>
        /// Carries one inner task and its plan into the thread-pool delegate, because Task.Run
        /// needs a parameterless function.
        /// </summary>
        private sealed class SelectTaskContext<T0, T1>
        {
            public Task<T0> InnerTask;

            public SelectPlan<T0, T1> Owner;

            /// <summary>
            /// Runs as the Task.Run body: it awaits InnerTask, then passes the result to the plan's
            /// synchronous selector.
            /// </summary>
            internal Task<T1> RunSelector()
            {
                SelectTaskStateMachine stateMachine = default;
                stateMachine.Builder = AsyncTaskMethodBuilder<T1>.Create();
                stateMachine.Owner = this;
                stateMachine.State = -1;
                stateMachine.Builder.Start(ref stateMachine);
                return stateMachine.Builder.Task;
            }

            [StructLayout(LayoutKind.Auto)]
            internal struct SelectTaskStateMachine : IAsyncStateMachine
            {
                public int State;

                public AsyncTaskMethodBuilder<T1> Builder;

                public SelectTaskContext<T0, T1> Owner;

                /// <summary>
                /// The selector is copied in at first entry, so the same delegate is still used
                /// after resumption even if the plan's field changes meanwhile.
                /// </summary>
                private Func<T0, T1> selector;

                /// <summary>
                /// Holds the inner task's awaiter only while MoveNext is suspended on it.
                /// </summary>
                private ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter taskAwaiter;

                void IAsyncStateMachine.MoveNext()
                {
                    int state = this.State;
                    SelectTaskContext<T0, T1> owner = this.Owner;
                    T1 result;
                    try
                    {
                        ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter awaiter;
                        if (state != 0)
                        {
                            this.selector = owner.Owner.selector;
                            awaiter = TaskExtensions.ConfigureAwaitFalse<T0>(owner.InnerTask).GetAwaiter();
                            if (!awaiter.IsCompleted)
                            {
                                this.State = 0;
                                this.taskAwaiter = awaiter;
                                this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                        }
                        else
                        {
                            awaiter = this.taskAwaiter;
                            this.taskAwaiter = default(ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter);
                            this.State = -1;
                        }
                        // If the inner task failed or was cancelled, that exception is rethrown
                        // here, the selector never runs, and the exception passes to the result
                        // task.
                        T0 value = awaiter.GetResult();
                        // An exception thrown by the selector also reaches the catch and ends the
                        // result task the same way.
                        result = this.selector(value);
                    }
                    catch (Exception exception)
                    {
                        this.State = -2;
                        this.Builder.SetException(exception);
                        return;
                    }
                    this.State = -2;
                    this.Builder.SetResult(result);
                }

                [DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                    this.Builder.SetStateMachine(stateMachine);
                }
            }
        }

        /// <summary>
        /// Same shape as SelectPlan but with an asynchronous value selector. Source and
        /// ValueSelector must be assigned before SelectTasksFromSourceAsync runs; TaskSelector is
        /// optional.
        /// </summary>
        private sealed class SelectAwaitedState<T0, T1>
        {
            public IAwaitableQuery<T0> Source;

            public Func<T0, Task<T1>> ValueSelector;

            /// <summary>
            /// Projection from an inner task to a result task; when it is null, the first run fills
            /// it with RunTaskSelector.
            /// </summary>
            public Func<Task<T0>, Task<T1>> TaskSelector;

            internal Task<IEnumerable<Task<T1>>> SelectTasksFromSourceAsync()
            {
                SelectTasksSourceStateMachine stateMachine = default;
                stateMachine.Builder = AsyncTaskMethodBuilder<IEnumerable<Task<T1>>>.Create();
                stateMachine.Owner = this;
                stateMachine.State = -1;
                stateMachine.Builder.Start(ref stateMachine);
                return stateMachine.Builder.Task;
            }

            /// <summary>
            /// Each inner task gets its own context, and Task.Run unwraps the Task&lt;T1&gt;
            /// returned by AwaitSelectedTaskAsync, so the caller sees the selector's final value.
            /// </summary>
            internal Task<T1> RunTaskSelector(Task<T0> task)
            {
                return Task.Run<T1>(new Func<Task<T1>>(new SelectTaskAwaitContext<T0, T1>
                {
                    Owner = this,
                    InnerTask = task
                }.AwaitSelectedTaskAsync));
            }

            [StructLayout(LayoutKind.Auto)]
            internal struct SelectTasksSourceStateMachine : IAsyncStateMachine
            {
                public int State;

                public AsyncTaskMethodBuilder<IEnumerable<Task<T1>>> Builder;

                public SelectAwaitedState<T0, T1> Owner;

                private TaskAwaiter<IEnumerable<Task<T0>>> sourceAwaiter;

                /// <summary>
                /// Same flow as SelectPlan's machine: await the source once, then project its tasks
                /// lazily.
                /// </summary>
                void IAsyncStateMachine.MoveNext()
                {
                    int state = this.State;
                    SelectAwaitedState<T0, T1> owner = this.Owner;
                    IEnumerable<Task<T1>> result;
                    try
                    {
                        TaskAwaiter<IEnumerable<Task<T0>>> awaiter;
                        if (state != 0)
                        {
                            awaiter = owner.Source.GetAwaiter2();
                            if (!awaiter.IsCompleted)
                            {
                                this.State = 0;
                                this.sourceAwaiter = awaiter;
                                this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                        }
                        else
                        {
                            awaiter = this.sourceAwaiter;
                            this.sourceAwaiter = default(TaskAwaiter<IEnumerable<Task<T0>>>);
                            this.State = -1;
                        }
                        IEnumerable<Task<T0>> tasks = awaiter.GetResult();
                        // A TaskSelector that is already set replaces the thread-pool projection
                        // entirely; only a null one is replaced with RunTaskSelector and stored.
                        Func<Task<T0>, Task<T1>> taskSelector = owner.TaskSelector;
                        if (taskSelector == null)
                        {
                            taskSelector = owner.TaskSelector = new Func<Task<T0>, Task<T1>>(owner.RunTaskSelector);
                        }
                        // As in SelectPlan, each inner task is projected only when the result is
                        // enumerated, once per enumeration.
                        result = Enumerable.Select(tasks, taskSelector);
                    }
                    catch (Exception exception)
                    {
                        this.State = -2;
                        this.Builder.SetException(exception);
                        return;
                    }
                    this.State = -2;
                    this.Builder.SetResult(result);
                }

                [DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                    this.Builder.SetStateMachine(stateMachine);
                }
            }
        }

        /// <summary>
        /// Carries one inner task and its owning state into the thread-pool delegate.
        /// </summary>
        private sealed class SelectTaskAwaitContext<T0, T1>
        {
            public Task<T0> InnerTask;

            public SelectAwaitedState<T0, T1> Owner;

            /// <summary>
            /// Awaits InnerTask, passes its value to ValueSelector, awaits the task that comes
            /// back, and completes with that task's result.
            /// </summary>
            internal Task<T1> AwaitSelectedTaskAsync()
            {
                SelectTaskAwaitStateMachine stateMachine = default;
                stateMachine.Builder = AsyncTaskMethodBuilder<T1>.Create();
                stateMachine.State = -1;
                stateMachine.Owner = this;
                stateMachine.Builder.Start(ref stateMachine);
                return stateMachine.Builder.Task;
            }

            [StructLayout(LayoutKind.Auto)]
            internal struct SelectTaskAwaitStateMachine : IAsyncStateMachine
            {
                public int State;

                public AsyncTaskMethodBuilder<T1> Builder;

                public SelectTaskAwaitContext<T0, T1> Owner;

                private Func<T0, Task<T1>> selector;

                /// <summary>
                /// Saved while state 0 is pending, that is, while MoveNext waits for the inner
                /// task.
                /// </summary>
                private ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter firstAwaiter;

                /// <summary>
                /// Saved while state 1 is pending, that is, while MoveNext waits for the task
                /// returned by the selector.
                /// </summary>
                private ConfiguredTaskAwaitable<T1>.ConfiguredTaskAwaiter secondAwaiter;

                void IAsyncStateMachine.MoveNext()
                {
                    int state = this.State;
                    SelectTaskAwaitContext<T0, T1> owner = this.Owner;
                    T1 result;
                    try
                    {
                        ConfiguredTaskAwaitable<T1>.ConfiguredTaskAwaiter resultAwaiter;
                        // State 1 resumes directly at the second await; states -1 and 0 both go
                        // through the first await's branch before reaching it.
                        if (state != 1)
                        {
                            ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter awaiter;
                            if (state != 0)
                            {
                                // The value selector is copied from the owning state once, at
                                // first entry, and kept until the result is obtained.
                                this.selector = owner.Owner.ValueSelector;
                                awaiter = TaskExtensions.ConfigureAwaitFalse<T0>(owner.InnerTask).GetAwaiter();
                                if (!awaiter.IsCompleted)
                                {
                                    this.State = 0;
                                    this.firstAwaiter = awaiter;
                                    this.Builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                    return;
                                }
                            }
                            else
                            {
                                awaiter = this.firstAwaiter;
                                this.firstAwaiter = default(ConfiguredTaskAwaitable<T0>.ConfiguredTaskAwaiter);
                                this.State = -1;
                            }
                            T0 value = awaiter.GetResult();
                            // The selector can throw at once or return a task that fails later;
                            // either way the exception reaches the catch and passes to the result
                            // task.
                            resultAwaiter = TaskExtensions.ConfigureAwaitFalse<T1>(this.selector(value)).GetAwaiter();
                            if (!resultAwaiter.IsCompleted)
                            {
                                this.State = 1;
                                this.secondAwaiter = resultAwaiter;
                                this.Builder.AwaitUnsafeOnCompleted(ref resultAwaiter, ref this);
                                return;
                            }
                        }
                        else
                        {
                            resultAwaiter = this.secondAwaiter;
                            this.secondAwaiter = default(ConfiguredTaskAwaitable<T1>.ConfiguredTaskAwaiter);
                            this.State = -1;
                        }
                        T1 selected = resultAwaiter.GetResult();
                        // The selector reference is dropped once the final value is in hand, since
                        // it is no longer needed.
                        this.selector = null;
                        result = selected;
                    }
                    catch (Exception exception)
                    {
                        this.State = -2;
                        this.Builder.SetException(exception);
                        return;
                    }
                    this.State = -2;
                    this.Builder.SetResult(result);
                }

                [DebuggerHidden]
                void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
                {
                    this.Builder.SetStateMachine(stateMachine);
                }
            }
        }

        private sealed partial class AggregateChain<T0, T1>
        {
            /// <summary>
            /// Sequence of items that are folded into the chained query.
            /// </summary>
            public IAwaitableQuery<T0> Source;

            /// <summary>
            /// Maps one source item to the query that Accumulate appends.
            /// </summary>
            public Func<T0, IAwaitableQuery<T1>> Selector;

            /// <summary>
            /// Fold step, taking the query built so far and the next item; Accumulate matches this
            /// signature.
            /// </summary>
            public Func<IAwaitableQuery<T1>, T0, IAwaitableQuery<T1>> Accumulator;

            /// <summary>
            /// Starts ChainStateMachine synchronously and returns its builder's task.
            /// </summary>
            internal Task<IEnumerable<Task<T1>>> FoldAsync()
            {
                ChainStateMachine stateMachine = default;
                stateMachine.Builder = AsyncTaskMethodBuilder<IEnumerable<Task<T1>>>.Create();
                stateMachine.State = -1;
                stateMachine.Owner = this;
                stateMachine.Builder.Start(ref stateMachine);
                return stateMachine.Builder.Task;
            }

            /// <summary>
            /// Appends the query selected for item after the accumulated one, so source order is
            /// kept. Folding items a then b over a starting query q gives Concat(Concat(q,
            /// Selector(a)), Selector(b)).
            /// </summary>
            internal IAwaitableQuery<T1> Accumulate(IAwaitableQuery<T1> accumulated, T0 item)
            {
                return AsyncSequenceHelpers.Concat<T1>(accumulated, this.Selector(item));
            }

            [StructLayout(LayoutKind.Auto)]
            internal partial struct ChainStateMachine : IAsyncStateMachine
            {
                public int State;

                public AsyncTaskMethodBuilder<IEnumerable<Task<T1>>> Builder;

                public AggregateChain<T0, T1> Owner;

                /// <summary>
                /// Holds the awaiter of a task that yields an IAwaitableQuery&lt;T1&gt;, saved only
                /// while that await is pending.
                /// </summary>
                private TaskAwaiter<IAwaitableQuery<T1>> accumulatorAwaiter;

                /// <summary>
                /// Holds the awaiter of a task that yields the result-task sequence, saved only
                /// while that await is pending.
                /// </summary>
                private TaskAwaiter<IEnumerable<Task<T1>>> resultAwaiter;
            }
        }
    }
}
