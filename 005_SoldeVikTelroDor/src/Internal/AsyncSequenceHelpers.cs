/*
 * Extension methods that build lazy asynchronous query pipelines over a sequence of tasks, one per
 * element. Each operator checks its arguments as soon as it is called and stores them in a small
 * state object. It then returns a DeferredAsyncSequence built around that object's method, which
 * has the shape Func<Task<IEnumerable<Task<T>>>>. Inside these operator methods the delegate is
 * only passed along, not invoked. Operators chain by taking another IAwaitableQuery as their
 * source. AggregateAsync, ToArrayAsync and ToList end a chain: they await the source for its task
 * list and then await each element task in order.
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
        /// <summary>
        /// Wraps a plain enumerable as a query. By default the enumerable is handed straight to
        /// DeferredAsyncSequence. With asTaskSequence set, it is converted by TaskExtensions.ToTask
        /// and routed through FromTaskSequence with the flag still true.
        /// </summary>
        public static IAwaitableQuery<T> ToAsyncSequence<T>(this IEnumerable<T> source, bool asTaskSequence = false)
        {
            // A null source fails here, at the call, rather than when the query is later awaited.
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 63335));
            }

            if (!asTaskSequence)
            {
                IAwaitableQuery<T> sequence = new DeferredAsyncSequence<T>(source);
                return sequence;
            }

            // Passing true keeps the flag in effect, so the converted source takes the
            // factory-delegate branch of FromTaskSequence.
            return FromTaskSequence(TaskExtensions.ToTask<IEnumerable<T>>(source), true);
        }

        /// <summary>
        /// Wraps a task that yields an enumerable. The task is stored on a TaskSequenceBuilder
        /// first, so the null check and both branches read the same stored value.
        /// </summary>
        public static IAwaitableQuery<T> FromTaskSequence<T>(this Task<IEnumerable<T>> source, bool asTaskSequence = false)
        {
            var builder = new TaskSequenceBuilder<T>();
            builder.SourceTask = source;
            if (builder.SourceTask == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60922));
            }

            // Without the flag, the task itself becomes the sequence source. With it, the
            // builder's BuildTaskSequence method is supplied as a factory and is not invoked
            // inside this method.
            if (!asTaskSequence)
            {
                return new DeferredAsyncSequence<T>(builder.SourceTask);
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(builder.BuildTaskSequence));
        }

        /// <summary>
        /// Both branches pass a factory delegate from the same state object. The flag only chooses
        /// between GetSequenceTask and BuildSequenceAsync.
        /// </summary>
        public static IAwaitableQuery<T> FromTaskOfTasks<T>(this Task<IEnumerable<Task<T>>> source, bool asTaskSequence = false)
        {
            var state = new TaskOfTasksState<T>();
            state.SequenceTask = source;
            if (state.SequenceTask == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62304));
            }

            if (!asTaskSequence)
            {
                return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.GetSequenceTask));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.BuildSequenceAsync));
        }

        /// <summary>
        /// Joins two queries. The state object holds both, and its ConcatAsync method produces the
        /// combined task list when the result is evaluated.
        /// </summary>
        public static IAwaitableQuery<T> Concat<T>(this IAwaitableQuery<T> first, IAwaitableQuery<T> second)
        {
            // The first source is checked before the second. When both are null, the reported
            // exception is the one for the first.
            var state = new ConcatState<T> { FirstSource = first, SecondSource = second };
            if (state.FirstSource == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62567));
            }
            if (state.SecondSource == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 63583));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.ConcatAsync));
        }

        /// <summary>
        /// Appends plain values after an awaitable query. Source and values are both required to be
        /// non-null at call time.
        /// </summary>
        public static IAwaitableQuery<T> ConcatEnumerable<T>(this IAwaitableQuery<T> source, IEnumerable<T> values)
        {
            var state = new ConcatEnumerableState<T> { Source = source, Values = values };
            if (state.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58124));
            }
            if (state.Values == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 57387));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.WrapAsync));
        }

        /// <summary>
        /// Like ConcatEnumerable, except the appended values arrive through a task. That task is
        /// stored but not awaited here; ConcatLazyAsync receives it later.
        /// </summary>
        public static IAwaitableQuery<T> ConcatTask<T>(this IAwaitableQuery<T> source, Task<IEnumerable<T>> valuesTask)
        {
            var state = new ConcatLazyTaskSources<T> { Source = source, ValuesTask = valuesTask };
            if (state.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60041));
            }
            if (state.ValuesTask == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58000));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.ConcatLazyAsync));
        }

        /// <summary>
        /// The count is stored in the state's Index field. The completed flag is passed through
        /// unchanged for GetTaskSequenceAsync to use.
        /// </summary>
        public static IAwaitableQuery<T> Buffer<T>(this IAwaitableQuery<T> source, int count, bool completed = false)
        {
            var state = new BufferState<T> { Source = source, Completed = completed, Index = count };
            if (state.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 57745));
            }
            // Only negative counts are rejected. Zero is accepted, so Buffer(source, 0) builds a
            // query without throwing. Its exception is built by ExceptionHelper with two decoded
            // arguments instead of one.
            if (state.Index < 0)
            {
                throw ExceptionHelper.CreateException(StringResourceDecoder.Decrypt("", 61835), StringResourceDecoder.Decrypt("", 61921));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.GetTaskSequenceAsync));
        }

        public static IAwaitableQuery<T> Take<T>(this IAwaitableQuery<T> source, int count)
        {
            var sequence = new TakeSequence<T> { Source = source, Count = count };
            if (sequence.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58004));
            }
            // Only negative counts throw. For example, Take(source, 0) is accepted and yields
            // whatever TakeAsync produces for a zero count.
            if (sequence.Count < 0)
            {
                throw ExceptionHelper.CreateException(StringResourceDecoder.Decrypt("", 63402), StringResourceDecoder.Decrypt("", 61009));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(sequence.TakeAsync));
        }

        /// <summary>
        /// Checks only the source itself. The selector is checked one step later, by SelectAwaited.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectAsync<T, TResult>(this Task<IEnumerable<T>> source, Func<T, Task<TResult>> selector, bool asTaskSequence = false)
        {
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 59226));
            }

            // Composes two operators: the task is turned into a query with the caller's flag, then
            // every element is projected through the async selector.
            return SelectAwaited(FromTaskSequence(source, asTaskSequence), selector);
        }

        /// <summary>
        /// Projects a collection of already-started tasks with a synchronous selector. The selector
        /// lives on the state object so that RunSelector can reach it for each task.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectFromTasks<T, TResult>(this IEnumerable<Task<T>> source, Func<T, TResult> selector)
        {
            var state = new SelectTasksState<T, TResult>();
            state.Selector = selector;
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58262));
            }
            if (state.Selector == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 59781));
            }

            // Enumerable.Select is lazy. RunSelector runs only when the resulting sequence is
            // enumerated, once for each task, in the source's order.
            return new DeferredAsyncSequence<TResult>(source.Select<Task<T>, Task<TResult>>(state.RunSelector));
        }

        /// <summary>
        /// Unlike SelectAsync, this method checks the selector itself, before ToAsyncSequence runs.
        /// A null selector therefore fails even when the source is valid.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectAsyncEach<T, TResult>(this IEnumerable<T> source, Func<T, Task<TResult>> selector, bool asTaskSequence = false)
        {
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62411));
            }
            if (selector == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58509));
            }

            return SelectAwaited(ToAsyncSequence(source, asTaskSequence), selector);
        }

        /// <summary>
        /// The async counterpart of SelectFromTasks. Each task in the source is mapped lazily
        /// through RunAsyncSelector, which holds the caller's Task-returning selector.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectFromTasksAsync<T, TResult>(this IEnumerable<Task<T>> source, Func<T, Task<TResult>> selector)
        {
            var holder = new AsyncSelectorHolder<T, TResult>();
            holder.asyncSelector = selector;
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 61001));
            }
            if (holder.asyncSelector == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62385));
            }

            return new DeferredAsyncSequence<TResult>(source.Select<Task<T>, Task<TResult>>(holder.RunAsyncSelector));
        }

        /// <summary>
        /// Synchronous projection over a query. Source and selector are checked in that order, and
        /// SelectTasksAsync builds the projected task list when evaluated.
        /// </summary>
        public static IAwaitableQuery<TResult> Select<T, TResult>(this IAwaitableQuery<T> source, Func<T, TResult> selector)
        {
            var plan = new SelectPlan<T, TResult> { source = source, selector = selector };
            if (plan.source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60414));
            }
            if (plan.selector == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62462));
            }

            return new DeferredAsyncSequence<TResult>(new Func<Task<IEnumerable<Task<TResult>>>>(plan.SelectTasksAsync));
        }

        /// <summary>
        /// Async projection shared by SelectAsync and SelectAsyncEach. SelectTasksFromSourceAsync
        /// reads the source and the value selector from the state object.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectAwaited<T, TResult>(this IAwaitableQuery<T> source, Func<T, Task<TResult>> selector)
        {
            var state = new SelectAwaitedState<T, TResult> { Source = source, ValueSelector = selector };
            if (state.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60593));
            }
            if (state.ValueSelector == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 59745));
            }

            return new DeferredAsyncSequence<TResult>(new Func<Task<IEnumerable<Task<TResult>>>>(state.SelectTasksFromSourceAsync));
        }

        /// <summary>
        /// No argument checks happen here. The source and selector are placed straight into an
        /// AggregateChain, whose FoldAsync produces the flattened tasks.
        /// </summary>
        public static IAwaitableQuery<TResult> SelectMany<T, TResult>(this IAwaitableQuery<T> source, Func<T, IAwaitableQuery<TResult>> selector)
        {
            return new DeferredAsyncSequence<TResult>(new Func<Task<IEnumerable<Task<TResult>>>>(new AggregateChain<T, TResult> { Source = source, Selector = selector }.FoldAsync));
        }

        public static IAwaitableQuery<TResult> SelectManyEnumerable<T, TResult>(this IAwaitableQuery<T> source, Func<T, IEnumerable<TResult>> selector)
        {
            return new DeferredAsyncSequence<TResult>(new Func<Task<IEnumerable<Task<TResult>>>>(new SelectManyEnumerableState<T, TResult> { Source = source, Selector = selector }.AggregateAsync));
        }

        public static IAwaitableQuery<TResult> SelectManyAsync<T, TResult>(this IAwaitableQuery<T> source, Func<T, Task<IEnumerable<TResult>>> selector)
        {
            return new DeferredAsyncSequence<TResult>(new Func<Task<IEnumerable<Task<TResult>>>>(new SelectManyAsyncState<T, TResult> { Source = source, Selector = selector }.AggregateAsync));
        }

        /// <summary>
        /// Turns a query of enumerables into a query of their elements. Expand builds on it after
        /// mapping each item to an enumerable.
        /// </summary>
        public static IAwaitableQuery<T> Flatten<T>(this IAwaitableQuery<IEnumerable<T>> source)
        {
            var flattener = new EnumerableFlattener<T> { Source = source };
            if (flattener.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 59516));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(flattener.FlattenAsync));
        }

        /// <summary>
        /// The counterpart of Flatten for nested queries. ExpandAsync uses it to merge the query
        /// built for each item.
        /// </summary>
        public static IAwaitableQuery<T> FlattenSequences<T>(this IAwaitableQuery<IAwaitableQuery<T>> source)
        {
            var closure = new FlattenClosure<T> { Source = source };
            if (closure.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58763));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(closure.FlattenAsync));
        }

        /// <summary>
        /// A null source returns DeferredAsyncSequence&lt;T&gt;.Empty instead of throwing, unlike
        /// most operators here. The class constraint holds because items are type-tested against
        /// IEnumerable&lt;T&gt;.
        /// </summary>
        public static IAwaitableQuery<T> Expand<T>(this IAwaitableQuery<T> source, Func<T, IEnumerable<T>> childrenSelector = null) where T : class
        {
            var selector = new DescendantSelector<T>();
            selector.Selector = childrenSelector;
            if (source == null)
            {
                return DeferredAsyncSequence<T>.Empty;
            }

            // With a caller-supplied selector, each item maps to the result of SelfAndDescendants,
            // and Flatten merges those per-item lists.
            if (selector.Selector != null)
            {
                return Flatten(Select<T, IEnumerable<T>>(source, selector.SelfAndDescendants));
            }

            // Without a selector, each item is emitted first. If the item is itself an
            // IEnumerable<T>, its Descendants follow it; otherwise nothing follows. For example,
            // an item that is not enumerable yields just [item].
            return Flatten(Select<T, IEnumerable<T>>(source, item =>
                new[] { item }.Concat(item is IEnumerable<T> children
                    ? EnumerableExtensions.Descendants<T>(children, null)
                    : Enumerable.Empty<T>())));
        }

        /// <summary>
        /// Async form of Expand. BuildTree maps each item to a query, and FlattenSequences merges
        /// those queries. A null source again gives the shared empty sequence.
        /// </summary>
        public static IAwaitableQuery<T> ExpandAsync<T>(this IAwaitableQuery<T> source, Func<T, IAwaitableQuery<T>> childrenSelector) where T : class
        {
            var state = new ExpandAsyncState<T>();
            state.Selector = childrenSelector;
            if (source == null)
            {
                return DeferredAsyncSequence<T>.Empty;
            }

            return FlattenSequences(Select<T, IAwaitableQuery<T>>(source, state.BuildTree));
        }

        /// <summary>
        /// Adapts a synchronous predicate into an async one and delegates to WhereAsync. The source
        /// is therefore checked twice, here and again there.
        /// </summary>
        public static IAwaitableQuery<T> Where<T>(this IAwaitableQuery<T> source, Func<T, bool> predicate)
        {
            var adapter = new AsyncPredicateAdapter<T>();
            adapter.Predicate = predicate;
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60071));
            }
            if (adapter.Predicate == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58421));
            }

            // EvaluateAsync wraps the stored predicate's bool result as a Task<bool>, so one
            // filtering path, FilterAsync, serves both Where and WhereAsync.
            return WhereAsync(source, new Func<T, Task<bool>>(adapter.EvaluateAsync));
        }

        public static IAwaitableQuery<T> WhereAsync<T>(this IAwaitableQuery<T> source, Func<T, Task<bool>> predicate)
        {
            var closure = new AsyncFilterClosure<T> { Source = source, Predicate = predicate };
            if (closure.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 58920));
            }
            if (closure.Predicate == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60051));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(closure.FilterAsync));
        }

        /// <summary>
        /// Synchronous-combiner wrapper. The combiner is wrapped by CombineAsync and passed to
        /// AggregateAsync with the same seed.
        /// </summary>
        public static Task<TAccumulate> Aggregate<T, TAccumulate>(this IAwaitableQuery<T> source, TAccumulate seed, Func<TAccumulate, T, TAccumulate> combiner)
        {
            var state = new AggregateState<T, TAccumulate>();
            state.Combiner = combiner;
            if (source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 61939));
            }
            if (state.Combiner == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60376));
            }

            return AggregateAsync(source, seed, new Func<TAccumulate, T, Task<TAccumulate>>(state.CombineAsync));
        }

        /// <summary>
        /// Folds the sequence strictly in order. The source is awaited for its task list, then each
        /// element task is awaited and its value combined before the next task is touched.
        /// </summary>
        public static async Task<TAccumulate> AggregateAsync<T, TAccumulate>(this IAwaitableQuery<T> source, TAccumulate seed, Func<TAccumulate, T, Task<TAccumulate>> combiner)
        {
            TAccumulate accumulated = seed;
            // Both awaits go through TaskExtensions.ConfigureAwaitFalse. An exception from any
            // element task or from the combiner stops the fold and surfaces from the returned
            // task.
            foreach (Task<T> task in await source.GetAwaiter2())
                accumulated = await TaskExtensions.ConfigureAwaitFalse(combiner(accumulated, await TaskExtensions.ConfigureAwaitFalse(task)));
            // With seed 0, a summing combiner and elements 1, 2, 3, the accumulator goes 1, 3, 6,
            // and 6 is returned. For an empty source, the seed is returned unchanged.
            return accumulated;
        }

        /// <summary>
        /// Runs an action over the elements while keeping the query lazy. The result is still an
        /// IAwaitableQuery, so ProcessAsync only runs when the query is evaluated.
        /// </summary>
        public static IAwaitableQuery<T> ForEach<T>(this IAwaitableQuery<T> source, Action<T> action)
        {
            var closure = new AsyncChainClosure<T> { Source = source, Callback = action };
            if (closure.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60251));
            }
            if (closure.Callback == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60691));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(closure.ProcessAsync));
        }

        /// <summary>
        /// Async form of ForEach. The state object holds the Task-returning action, and
        /// ProjectAsync builds the resulting task list when evaluated.
        /// </summary>
        public static IAwaitableQuery<T> ForEachAsync<T>(this IAwaitableQuery<T> source, Func<T, Task> action)
        {
            var state = new ForEachAsyncState<T> { Source = source, AsyncAction = action };
            if (state.Source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 60363));
            }
            if (state.AsyncAction == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62867));
            }

            return new DeferredAsyncSequence<T>(new Func<Task<IEnumerable<Task<T>>>>(state.ProjectAsync));
        }

        /// <summary>
        /// Collects results in source order. Each element task is awaited one after another, and
        /// the first one that faults stops the collection.
        /// </summary>
        public static async Task<T[]> ToArrayAsync<T>(this IAwaitableQuery<T> source)
        {
            var items = new List<T>();
            foreach (Task<T> task in await source.GetAwaiter2())
                items.Add(await TaskExtensions.ConfigureAwaitFalse(task));
            // An empty source gives a zero-length array. The List is used because the element
            // count is only known after enumeration.
            return items.ToArray();
        }

        /// <summary>
        /// Only the source is checked. The new list is passed to runner.ProcessAsync through
        /// ObjectExtensions.TapWithAsync, and the task that call returns is this method's result.
        /// </summary>
        public static Task<List<TItem>> ToList<TItem>(this IAwaitableQuery<TItem> source)
        {
            var runner = new ListTaskRunner<TItem>();
            runner.source = source;
            if (runner.source == null)
            {
                throw StaticInstanceHolder220.CreateException(StringResourceDecoder.Decrypt("", 62544));
            }

            return ObjectExtensions.TapWithAsync<List<TItem>>(new List<TItem>(), new Func<List<TItem>, Task>(runner.ProcessAsync));
        }
    }
}
