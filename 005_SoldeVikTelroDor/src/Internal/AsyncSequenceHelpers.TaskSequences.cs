/*
 * Turns a task that yields a sequence into a sequence of per-item tasks, with each enumerator step
 * run on the thread pool through Task.Run. The builders await the source and run the first
 * MoveNext. An empty source gives Enumerable.Empty. Otherwise the first item and delegates to
 * produce, check and dispose are passed to AsyncItemSequence. The produce delegate looks one item
 * ahead, so its calls must not overlap because they share the context fields.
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
		/// Returning the awaiter itself lets a TaskAwaiter be awaited directly, since await only
		/// needs a GetAwaiter method.
		/// </summary>
		private static TaskAwaiter<T> GetAwaiter<T>(this TaskAwaiter<T> awaiter)
		{
			return awaiter;
		}

		private sealed partial class ListTaskRunner<T0>
		{
			internal async Task CollectResultsAsync(List<T0> items)
			{
				// Tasks are awaited one by one in enumeration order, so items keeps that order
				// even when later tasks finish first.
				foreach (Task<T0> task in await this.source.GetAwaiter2())
				{
					items.Add(await TaskExtensions.ConfigureAwaitFalse(task));
				}
			}
		}

		private sealed class TaskSequenceBuilder<T0>
		{
			public Task<IEnumerable<T0>> SourceTask;

			internal async Task<IEnumerable<Task<T0>>> BuildTaskSequence()
			{
				ItemEnumerationContext<T0> context = new ItemEnumerationContext<T0>();
				IEnumerable<T0> items = await TaskExtensions.ConfigureAwaitFalse(this.SourceTask);
				context.Enumerator = items.GetEnumerator();
				// MoveNext runs on the thread pool, so a blocking enumerator does not hold the
				// caller's thread.
				if (!await TaskExtensions.ConfigureAwaitFalse(Task.Run(new Func<bool>(context.RunMoveNextOnThreadPool))))
				{
					return Enumerable.Empty<Task<T0>>();
				}
				context.Current = context.Enumerator.Current;
				// The flag is true here whenever a first item exists, and ProduceItemAsync later
				// sets it to each MoveNext result.
				context.Exhausted = true;
				return new AsyncItemSequence<T0>(context.Current, new Func<Task<T0>>(context.ProduceItemAsync), new Func<bool>(context.IsStopped), new Action(context.DisposeEnumerator));
			}
		}

		private sealed class ItemEnumerationContext<T0>
		{
			public IEnumerator<T0> Enumerator;

			public bool Exhausted;

			public T0 Current;

			public Func<bool> CachedMoveNext;

			internal bool RunMoveNextOnThreadPool()
			{
				return this.Enumerator.MoveNext();
			}

			/// <summary>
			/// Returns the item from the previous step, then fetches the next one. For a,b the
			/// first call returns a and stores b with the flag true, and the second returns b and
			/// sets the flag false.
			/// </summary>
			internal async Task<T0> ProduceItemAsync()
			{
				T0 item = default(T0);
				try
				{
					Func<bool> moveNext = this.CachedMoveNext;
					if (moveNext == null)
					{
						// The delegate is cached so repeated calls reuse one allocation.
						moveNext = (this.CachedMoveNext = new Func<bool>(this.TryMoveNext));
					}
					this.Exhausted = await TaskExtensions.ConfigureAwaitFalse(Task.Run(moveNext));
					item = this.Enumerator.Current;
					return this.Current;
				}
				finally
				{
					// Current is replaced only while the flag is true, so once MoveNext returns
					// false it keeps the last item.
					if (this.Exhausted)
					{
						this.Current = item;
					}
				}
			}

			internal bool TryMoveNext()
			{
				return this.Enumerator.MoveNext();
			}

			internal bool IsStopped()
			{
				return this.Exhausted;
			}

			internal void DisposeEnumerator()
			{
				this.Enumerator.Dispose();
			}
		}

		private sealed class TaskOfTasksState<T0>
		{
			public Task<IEnumerable<Task<T0>>> SequenceTask;

			internal async Task<IEnumerable<Task<T0>>> BuildSequenceAsync()
			{
				EnumerationState<T0> state = new EnumerationState<T0>();
				IEnumerable<Task<T0>> tasks = await TaskExtensions.ConfigureAwaitFalse(this.SequenceTask);
				state.Enumerator = tasks.GetEnumerator();
				if (!await TaskExtensions.ConfigureAwaitFalse(Task.Run(new Func<bool>(state.RunMoveNext))))
				{
					return Enumerable.Empty<Task<T0>>();
				}
				// The first element is itself a task and is awaited here, so its failure surfaces
				// from BuildSequenceAsync.
				state.Current = await state.Enumerator.Current;
				state.Finished = true;
				return new AsyncItemSequence<T0>(state.Current, new Func<Task<T0>>(state.SearchAsync), new Func<bool>(state.IsFound), new Action(state.DisposeTasks));
			}

			internal Task<IEnumerable<Task<T0>>> GetSequenceTask()
			{
				return this.SequenceTask;
			}
		}

		private sealed partial class EnumerationState<T0>
		{
			public IEnumerator<Task<T0>> Enumerator;

			public bool Finished;

			public T0 Current;

			public Func<bool> CachedMoveNext;

			internal bool RunMoveNext()
			{
				return this.Enumerator.MoveNext();
			}
		}
	}
}
