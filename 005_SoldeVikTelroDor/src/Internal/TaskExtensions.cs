/*
 * Extension helpers for tasks: ConfigureAwait(false) shortcuts, continuations that fire on a
 * task's final state, padding that makes awaiting a task take at least a set time, result mapping
 * and chaining, and a pending check for TaskCompletionSource. The padding helpers first await the
 * task, then measure elapsed time with DateTime.Now, then delay for whatever time remains. The int
 * overloads convert milliseconds and pass the value to the TimeSpan versions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace SoldeVik.TelroDor.Internal
{
    internal static class TaskExtensions
    {
        #region Task

        public static ConfiguredTaskAwaitable<T> ConfigureAwaitFalse<T>(this Task<T> t)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            return t.ConfigureAwait(continueOnCapturedContext: false);
        }

        public static ConfiguredTaskAwaitable ConfigureAwaitFalse2(this Task t)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            return t.ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// A null action throws before the task is checked, so a null task with a null action
        /// throws. OnCanceled and OnRanToCompletion check the task first and return null for a null
        /// task. The action receives the task's AggregateException. The continuation task is
        /// discarded, so anything the action throws goes unobserved. The original task is returned
        /// for chaining.
        /// </summary>
        public static T OnFaulted<T>(this T t, Action<Exception> a) where T : Task
        {
            if (a == null) throw new ArgumentNullException(nameof(a));
            if (t == null) return null;
            _ = t.ContinueWith(_ => a(_.Exception), TaskContinuationOptions.OnlyOnFaulted);
            return t;
        }

        public static Task OnCanceled(this Task t, Action a)
        {
            if (t == null) return null;
            if (a == null) throw new ArgumentNullException(nameof(a));
            _ = t.ContinueWith(_ => a(), TaskContinuationOptions.OnlyOnCanceled);
            return t;
        }

        public static Task<T> OnRanToCompletion<T>(this Task<T> t, Action<T> a)
        {
            if (t == null) return null;
            if (a == null) throw new ArgumentNullException(nameof(a));
            // Reading Result does not block here because OnlyOnRanToCompletion runs the action
            // only after success.
            _ = t.ContinueWith(_ => a(_.Result), TaskContinuationOptions.OnlyOnRanToCompletion);
            return t;
        }

        /// <summary>
        /// The returned task completes no sooner than timeout after the call. With a 100 ms
        /// timeout, a task finishing in 40 ms is followed by a 60 ms delay, and one taking 150 ms
        /// returns at once. A fault or cancellation of t propagates with no delay.
        /// </summary>
        public static async Task<T> WithTimeout<T>(this Task<T> t, TimeSpan timeout)
        {
            if (t == null) throw new ArgumentNullException("Task is null");
            var orig = DateTime.Now;
            var r = await t.ConfigureAwaitFalse();
            var elapsed = DateTime.Now.Subtract(orig);

            if (elapsed < timeout)
                await Task.Delay(timeout - elapsed).ConfigureAwaitFalse2();
            
            return r;
        }
        /// <summary>
        /// A null task is not checked here; it reaches WithTimeout and throws there.
        /// </summary>
        public static async Task<T> DelayThen<T>(this Task<T> t, int ms)
        {
            var r = await t.WithTimeout(TimeSpan.FromMilliseconds(ms)).ConfigureAwaitFalse();

            return r;
        }

        public static async Task WithTimeout2(this Task t, TimeSpan timeout)
        {
            if (t == null) throw new ArgumentNullException("Task is null");
            var orig = DateTime.Now;
            await t.ConfigureAwaitFalse2();
            var elapsed = DateTime.Now.Subtract(orig);

            if (elapsed < timeout)
                await Task.Delay(timeout - elapsed).ConfigureAwaitFalse2();
        }

        public static async Task DelayThen2(this Task t, int ms)
        {
            await t.WithTimeout2(TimeSpan.FromMilliseconds(ms)).ConfigureAwaitFalse2();
        }

        /// <summary>
        /// If the task took longer than minDelay, the result returns immediately; otherwise the
        /// total time is padded to maxDelay. With min 100 ms and max 300 ms, a 50 ms task waits 250
        /// ms more, and a 150 ms task returns at once. A task taking exactly 100 ms still pads to
        /// 300 ms.
        /// </summary>
        public static async Task<T> WithTimeoutRange<T>(this Task<T> t, TimeSpan minDelay, TimeSpan maxDelay)
        {
            if (t == null) throw new ArgumentNullException("Task is null");
            var orig = DateTime.Now;
            var r = await t.ConfigureAwaitFalse();
            var elapsed = DateTime.Now.Subtract(orig);

            if (elapsed > minDelay)
                return r;

            if (elapsed < maxDelay)
                await Task.Delay(maxDelay - elapsed).ConfigureAwaitFalse2();

            return r;
        }

        public static Task<T> WithTimeoutRange<T>(this Task<T> t, int minDelay, int maxDelay)
        {
            return t.WithTimeoutRange(TimeSpan.FromMilliseconds(minDelay), TimeSpan.FromMilliseconds(maxDelay));
        }


        /// <summary>
        /// The result array follows the enumeration order of the input tasks. An empty sequence
        /// yields an already completed empty array.
        /// </summary>
        public static Task<T[]> WhenAllResults<T>(this IEnumerable<Task<T>> a)
        {
            if (a == null) throw new ArgumentNullException(nameof(a));
            return Task.WhenAll(a);
        }

        public static Task<T> ToTask<T>(this T a)
        {
            return Task.FromResult(a);
        }

        public static async Task ThenInvokeAsync<T>(this Task<T> t, Action<T> a)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            if (a == null) throw new ArgumentNullException(nameof(a));
            var r = await t.ConfigureAwaitFalse();
            a(r);
        }

        public static async Task<T2> SelectResult<T1, T2>(this Task<T1> t, Func<T1, T2> a)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            if (a == null) throw new ArgumentNullException(nameof(a));
            // This is a plain await, so the mapping runs on the captured synchronization context
            // when one exists; BindAsync does the same.
            var r = await t;
            return a(r);
        }

        public static async Task<T2> BindAsync<T1, T2>(this Task<T1> t, Func<T1, Task<T2>> a)
        {
            if (t == null) throw new ArgumentNullException(nameof(t));
            if (a == null) throw new ArgumentNullException(nameof(a));
            var r = await t;
            return await a(r);
        }

        /// <summary>
        /// Created counts as not pending, and a null source returns false rather than throwing. Any
        /// status outside the listed cases throws.
        /// </summary>
        public static bool IsPending<T>(this TaskCompletionSource<T> tcs)
        {
            if (tcs == null) return false;
            var s = tcs.Task.Status;
            switch (s)
            {
                case TaskStatus.Created:
                    return false;
                case TaskStatus.WaitingForActivation:
                case TaskStatus.WaitingToRun:
                case TaskStatus.Running:
                case TaskStatus.WaitingForChildrenToComplete:
                    return true;
                case TaskStatus.RanToCompletion:
                case TaskStatus.Canceled:
                case TaskStatus.Faulted:
                    return false;
                default:
                    throw new Exception();
            }
        }

        #endregion

        #region Awaiters

        #region TaskAwaiter
        /// <summary>
        /// These return the awaiter unchanged.
        /// </summary>
        public static TaskAwaiter ToAwaiter(this TaskAwaiter a)
        {
            return a;
        }
        public static TaskAwaiter<T> ToAwaiter2<T>(this TaskAwaiter<T> a)
        {
            return a;
        }
        #endregion

        #endregion
    }
}
