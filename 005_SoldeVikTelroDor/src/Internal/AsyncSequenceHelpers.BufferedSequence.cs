/*
 * Private nested helpers for sequences of tasks that can be awaited. A buffered wrapper loads its
 * source's task list once under an async lock and then returns that same list to every later
 * caller. A small adapter makes a bare TaskAwaiter usable with await. Holder classes carry a count
 * or a selector into instance methods used as delegates. Each helper awaits its source through
 * GetAwaiter2 and then reshapes the resulting IEnumerable of Task<T0>, either by taking a prefix
 * or by wrapping each task in Task.Run that awaits it and applies a selector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class AsyncSequenceHelpers
    {
        /// <summary>
        /// The await keyword needs a GetAwaiter method on the awaited expression, and a TaskAwaiter
        /// has none. Wrapping the awaiter lets code write await new
        /// AwaiterAdapter&lt;...&gt;(source.GetAwaiter2()) and get the source's result directly.
        /// </summary>
        private readonly struct AwaiterAdapter<TResult>
        {
            private readonly System.Runtime.CompilerServices.TaskAwaiter<TResult> awaiter;
            public AwaiterAdapter(System.Runtime.CompilerServices.TaskAwaiter<TResult> awaiter)
            {
                this.awaiter = awaiter;
            }
            public System.Runtime.CompilerServices.TaskAwaiter<TResult> GetAwaiter()
            {
                return awaiter;
            }
        }

        private partial class DeferredAsyncSequence<T0> : IAwaitableQuery<T0>
        {
            internal sealed partial class FactoryHolder { internal System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>> GetSourceAwaiter() { return Factory().GetAwaiter(); } }
        }
        /// <summary>
        /// Memoizes the source's task list so that repeated awaits and OfType calls share one set
        /// of tasks instead of asking the source again.
        /// </summary>
        private class BufferedTaskSequence<T0> : IFilteredQuery<T0>, IAwaitableQuery<T0>
        {
            private readonly IAwaitableQuery<T0> source;
            private System.Collections.Generic.List<System.Threading.Tasks.Task<T0>> buffer;
            private bool isBuffered;
            /// <summary>
            /// Serializes LoadTasksAsync, so concurrent first callers cannot both await the source
            /// and build two separate buffers.
            /// </summary>
            private readonly AsyncLock gate = ResourceScopes.drcg();
            public BufferedTaskSequence(IAwaitableQuery<T0> source)
            {
                this.source = source;
            }
            /// <summary>
            /// The first caller inside the lock finds buffer null, awaits the source and stores the
            /// list. Every later caller skips straight to returning that list. If awaiting the
            /// source throws, buffer stays null, so the next call tries the source again.
            /// </summary>
            private async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>> LoadTasksAsync()
            {
                using (await gate)
                {
                    if (buffer == null)
                    {
                        var tasks = await new AwaiterAdapter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>>(source.GetAwaiter2());
                        // ToList enumerates the source's tasks exactly once. Without it, a lazily
                        // built enumerable could produce fresh tasks each time a caller enumerates
                        // the buffer.
                        buffer = tasks.ToList();
                        // IsFiltered turns true only after a successful load, in the same step
                        // that fills buffer.
                        IsFiltered = true;
                    }
                    return buffer;
                }
            }
            public System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>> GetAwaiter2()
            {
                return LoadTasksAsync().GetAwaiter();
            }
            /// <summary>
            /// Builds the filtered query on the shared load, so the source is still awaited at most
            /// once even when OfType is called many times.
            /// </summary>
            public IAwaitableQuery<TResult> OfType<TResult>()
            {
                return FromTaskOfTasks<T0>(LoadTasksAsync(), false).OfType<TResult>();
            }
            public bool IsFiltered
            {
                get { return isBuffered; }
                private set { isBuffered = value; }
            }
        }
        /// <summary>
        /// Enumerates tasks through the delegates handed to the base class and also carries one
        /// extra Value fixed at construction.
        /// </summary>
        private class AsyncItemSequence<T0> : DelegateEnumerable<System.Threading.Tasks.Task<T0>>
        {
            private T0 value;
            public T0 Value
            {
                get { return value; }
                private set { this.value = value; }
            }
            public AsyncItemSequence(T0 value, System.Func<System.Threading.Tasks.Task<T0>> current, System.Func<bool> moveNext, System.Action dispose = null) : base(current, moveNext, dispose)
            {
                this.Value = value;
            }
        }

        [Serializable]
        
        private sealed class ZipCache<TSource>
        {
            /// <summary>
            /// These static slots are null until some code assigns them. Each closed generic type,
            /// such as ZipCache&lt;int&gt;, has its own slot that is shared by every user of that
            /// type.
            /// </summary>
            public static System.Func<IAwaitableQuery<TSource>, System.Collections.Generic.IEnumerable<TSource>, IAwaitableQuery<TSource>> Combine;
            public static readonly AsyncSequenceHelpers.ZipCache<TSource> Instance = new AsyncSequenceHelpers.ZipCache<TSource>();
            
            public ZipCache()
            {
            }
        }
        
        [Serializable]
        
        private sealed class ConcatCache<TSource>
        {
            public static System.Func<IAwaitableQuery<TSource>, IAwaitableQuery<TSource>, IAwaitableQuery<TSource>> Concat;
            public static readonly AsyncSequenceHelpers.ConcatCache<TSource> Instance = new AsyncSequenceHelpers.ConcatCache<TSource>();
            
            public ConcatCache()
            {
            }
        }

        [Serializable]
        
        private sealed class ChildrenCache<TItem> where TItem : class
        {
            public static System.Func<TItem, System.Collections.Generic.IEnumerable<TItem>> Children;
            public static readonly AsyncSequenceHelpers.ChildrenCache<TItem> Instance = new AsyncSequenceHelpers.ChildrenCache<TItem>();
            
            public ChildrenCache()
            {
            }
        }

        [Serializable]
        
        private sealed class AsyncMapCache<TItem>
        {
            public static System.Func<TItem, System.Threading.Tasks.Task<TItem>> Map;
            public static readonly AsyncSequenceHelpers.AsyncMapCache<TItem> Instance = new AsyncSequenceHelpers.AsyncMapCache<TItem>();
            
            public AsyncMapCache()
            {
            }
        }

        [Serializable]
        
        private sealed class AsyncStepCache<TItem>
        {
            public static System.Func<TItem, System.Threading.Tasks.Task<TItem>> Step;
            public static readonly AsyncSequenceHelpers.AsyncStepCache<TItem> Instance = new AsyncSequenceHelpers.AsyncStepCache<TItem>();
            
            public AsyncStepCache()
            {
            }
        }
        
        /// <summary>
        /// Source and Count must be set before TakeAsync runs. Enumerable.Take yields nothing for a
        /// Count of zero or less, and yields every task when Count exceeds the number available.
        /// </summary>
        private sealed class TakeSequence<T0>
        {
            public IAwaitableQuery<T0> Source;
            public int Count;
            
            public TakeSequence()
            {
            }
            
            internal async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>> TakeAsync()
            {
                var tasks = await new AwaiterAdapter<System.Collections.Generic.IEnumerable<System.Threading.Tasks.Task<T0>>>(this.Source.GetAwaiter2());
                // Take is lazy, so the awaited tasks enumerable is only walked when the caller
                // enumerates this result.
                return System.Linq.Enumerable.Take(tasks, this.Count);
            }
        }
        
        private sealed class SelectTasksState<T0, T1>
        {
            public System.Func<T0, T1> Selector;
            
            public SelectTasksState()
            {
            }
            
            /// <summary>
            /// Every input task gets its own runner object. The Task.Run overload that takes
            /// Func&lt;Task&lt;T1&gt;&gt; unwraps the inner task, so the returned Task&lt;T1&gt;
            /// completes only after the selector has run on the input's result.
            /// </summary>
            internal System.Threading.Tasks.Task<T1> RunSelector(System.Threading.Tasks.Task<T0> task)
            {
                return System.Threading.Tasks.Task.Run<T1>(new System.Func<System.Threading.Tasks.Task<T1>>(new AsyncSequenceHelpers.SelectRunner<T0, T1>() { owner = this, inputTask = task }.SelectAsync));
            }
        }
        
        private sealed class SelectRunner<T0, T1>
        {
            public System.Threading.Tasks.Task<T0> inputTask;
            public AsyncSequenceHelpers.SelectTasksState<T0, T1> owner;
            
            public SelectRunner()
            {
            }
            
            internal async System.Threading.Tasks.Task<T1> SelectAsync()
            {
                // The await rethrows a fault or cancellation of the input task, so the selector
                // never runs and the returned task ends in that same state.
                return this.owner.Selector(await TaskExtensions.ConfigureAwaitFalse<T0>(this.inputTask));
            }
        }
        
        private sealed class AsyncSelectorHolder<T0, T1>
        {
            public System.Func<T0, System.Threading.Tasks.Task<T1>> asyncSelector;
            
            public AsyncSelectorHolder()
            {
            }
            
            /// <summary>
            /// Same shape as RunSelector, except that the selector itself returns a task.
            /// </summary>
            internal System.Threading.Tasks.Task<T1> RunAsyncSelector(System.Threading.Tasks.Task<T0> task)
            {
                return System.Threading.Tasks.Task.Run<T1>(new System.Func<System.Threading.Tasks.Task<T1>>(new AsyncSequenceHelpers.AsyncSelectRunner<T0, T1>() { owner = this, inputTask = task }.RunAsync));
            }
        }
        
        private sealed class AsyncSelectRunner<T0, T1>
        {
            public System.Threading.Tasks.Task<T0> inputTask;
            public AsyncSequenceHelpers.AsyncSelectorHolder<T0, T1> owner;
            
            public AsyncSelectRunner()
            {
            }
            
            internal async System.Threading.Tasks.Task<T1> RunAsync()
            {
                // Two awaits run in sequence: first the input task, then the task the selector
                // returns. A failure in either one ends up in the task that RunAsync returns.
                return await this.owner.asyncSelector(await TaskExtensions.ConfigureAwaitFalse<T0>(this.inputTask));
            }
        }
        
        private sealed partial class SelectPlan<T0, T1>
        {
            /// <summary>
            /// Holds the source query together with both a plain selector and a selector that maps
            /// one task to another.
            /// </summary>
            public IAwaitableQuery<T0> source;
            public System.Func<T0, T1> selector;
            public System.Func<System.Threading.Tasks.Task<T0>, System.Threading.Tasks.Task<T1>> asyncSelector;
            
            public SelectPlan()
            {
            }
        }
    }
}
