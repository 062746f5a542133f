/*
 * Batches items posted from any thread and hands them to a callback. Post enqueues the item and,
 * when no drain loop is active, dispatches up to take items at once on the caller's thread and
 * starts a loop on the thread pool. Each loop pass sleeps delayMs, dispatches another batch and
 * reschedules itself while items remain. It clears the running flag once the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AsyncQueueProcessor<T>
    {
        private readonly ushort _delayMs;

        private readonly ConcurrentQueue<T> _queue = new ConcurrentQueue<T>();

        private readonly uint _take;

        private readonly Action<T> _task;

        private bool _taskRunning;

        protected AsyncQueueProcessor(ushort delayMs = 50, uint take = 100)
        {
            if (delayMs < 1) throw new ArgumentOutOfRangeException(nameof(delayMs), Resources.DelayMsOore);
            if (take < 1) throw new ArgumentOutOfRangeException(nameof(take), Resources.TakeOore);
            _delayMs = delayMs;
            _take = take;
        }

        public AsyncQueueProcessor(Action<T> task, ushort delayMs = 50, uint take = 100) : this(delayMs, take)
        {
            _task = task ?? throw new ArgumentNullException(nameof(task));
        }

        public void Post(T item)
        {
            _queue.Enqueue(item);
            if (_taskRunning) return;
            // Example with take 100 and 250 items queued: this call dispatches 100, the first loop
            // pass dispatches 100, the second dispatches 50 and then the loop stops.
            Take();
            EnsureTask();
        }

        private bool Delay()
        {
            var task = Task.Delay(_delayMs);
            task.Wait();
            Take();
            return _queue.Any();
        }

        private void EnsureTask()
        {
            _taskRunning = true;
            Task.Run(Delay).ContinueWith(task =>
            {
                if (task.Result) EnsureTask();
                else _taskRunning = false;
            });
        }

        protected void Dispatch(T item)
        {
            // This is only reachable when the object was built through the protected constructor,
            // which sets no callback.
            if (_task is null) throw new InvalidOperationException(Resources.NoTaskAssigned);
            _task(item);
        }

        private void Take()
        {
            for (var take = _take; take > 0 && _queue.TryDequeue(out var item); take -= 1)
                Dispatch(item);
        }
    }
}
