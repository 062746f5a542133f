/*
 * Wraps plain values, tasks, a pending list or a factory into an awaitable query whose awaiter
 * yields a sequence of tasks, and converts such queries into a filtered query. Each constructor
 * fixes one awaiter factory, which every GetAwaiter2 call invokes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static partial class AsyncSequenceHelpers
{
	public static IFilteredQuery<T0> AsAsyncEnumerable<T0>(this IAwaitableQuery<T0> source)
	{
		// A null source fails here, before any buffered sequence is built.
		if (source == null)
		{
			throw new ArgumentNullException(nameof(source));
		}
		return new BufferedTaskSequence<T0>(source);
	}

	private partial class DeferredAsyncSequence<T0> : IAwaitableQuery<T0>
	{
		public static readonly IAwaitableQuery<T0> Empty = new DeferredAsyncSequence<T0>();

		private readonly Func<TaskAwaiter<IEnumerable<Task<T0>>>> awaiterFactory;

		private DeferredAsyncSequence()
		{
			// The task is created once, so every await of Empty completes at once with no items.
			awaiterFactory = Task.FromResult(Enumerable.Empty<Task<T0>>()).GetAwaiter;
		}

		public DeferredAsyncSequence(IEnumerable<T0> items)
		{
			// Select runs lazily, so items are wrapped into tasks only as the awaited result is
			// enumerated.
			awaiterFactory = Task.FromResult(items.Select(item => TaskExtensions.ToTask(item))).GetAwaiter;
		}

		public DeferredAsyncSequence(IEnumerable<Task<T0>> tasks)
		{
			awaiterFactory = Task.FromResult(tasks).GetAwaiter;
		}

		public DeferredAsyncSequence(Task<IEnumerable<T0>> pendingItems)
		{
			// Each await starts a fresh Task.Run, but all of them await the same pendingItems
			// task.
			awaiterFactory = () => Task.Run(async () =>
			{
				IEnumerable<T0> items = await TaskExtensions.ConfigureAwaitFalse(pendingItems);
				return items.Select(item => TaskExtensions.ToTask(item));
			}).GetAwaiter();
		}

		public DeferredAsyncSequence(Func<Task<IEnumerable<Task<T0>>>> factory)
		{
			FactoryHolder holder = new FactoryHolder();
			holder.Factory = factory;
			awaiterFactory = holder.GetSourceAwaiter;
		}

		public TaskAwaiter<IEnumerable<Task<T0>>> GetAwaiter2()
		{
			return awaiterFactory();
		}

		public IAwaitableQuery<TResult> OfType<TResult>()
		{
			// Null items fail the `is` test and are dropped, so the cast below never sees them.
			IAwaitableQuery<T0> filtered = AsyncSequenceHelpers.Where<T0>(this, item => (object)item is TResult);
			return AsyncSequenceHelpers.Select<T0, TResult>(filtered, item => (TResult)(object)item);
		}

		internal sealed partial class FactoryHolder
		{
			public Func<Task<IEnumerable<Task<T0>>>> Factory;
		}
	}
}
