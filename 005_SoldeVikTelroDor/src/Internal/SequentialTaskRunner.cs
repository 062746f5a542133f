/*
 * Runs work items one after another. A scheduled item starts immediately when the last tracked
 * task has finished. Otherwise it is wrapped in a pool task that blocks until the previous one
 * completes before starting its own work.
 */
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SequentialTaskRunner
    {
        private Task _lastTask;

        protected Task<T> RunOnPool<T>(Func<T> f)
            => Task.Run(f);

        protected Task RunOnPool(Action f)
            => Task.Run(f);

        public Task<T> ScheduleFunc<T>(Func<T> f)
            => ChainTask(() => RunOnPool(f));

        public Task<T> ChainTask<T>(Func<Task<T>> f)
        {
            // IsCompleted is also true for canceled and faulted tasks, so any finished task lets
            // the new work start directly.
            if (_lastTask is null || _lastTask.IsCompleted || _lastTask.IsCanceled || _lastTask.IsFaulted)
            {
                var task = f();
                _lastTask = task;
                return task;
            }

            var previous = _lastTask;
            var result = Task.Run(() =>
            {
                // If previous faulted, Wait throws, and this task faults without calling f.
                previous.Wait();
                var t = f();
                t.Wait();
                return t.Result;
            });
            _lastTask = result;
            return result;
        }

        public Task ScheduleAction(Action f)
            => ChainTask2(() => RunOnPool(f));

        public Task ChainTask2(Func<Task> f)
        {
            if (_lastTask is null || _lastTask.IsCompleted || _lastTask.IsCanceled || _lastTask.IsFaulted)
                return _lastTask = Task.Run(f);

            var previous = _lastTask;
            return _lastTask = Task.Run(() =>
            {
                previous.Wait();
                Task.Run(f).Wait();
            });
        }
    }
}
