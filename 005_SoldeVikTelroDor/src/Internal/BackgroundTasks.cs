using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;

namespace SoldeVik.TelroDor.Internal;

internal static class BackgroundTasks
{
    private static Task _drainTask = null!;
    static ConcurrentQueue<Task> _queuedTasks = new();
    private static readonly object _queueLock = new();
    private const int _maxConcurrency = 4;

    /// <summary>
    /// Queues an action to run in the background.
    /// <list type="number">
    /// <item>
    /// When the queue is empty, a drain task is started that runs the queued actions.
    /// </item>
    /// <item>
    /// Otherwise the action is added to the queue and picked up by the running drain task.
    /// </item>
    /// <item>
    /// The drain task does not start a queued action while the max concurrency level of tasks is running.
    /// </item>
    /// </list>
    /// </summary>
    /// <param name="action"></param>
    /// <returns>The drain task.</returns>
    public static Task StartQueued(Action action, CancellationToken cancellationToken)
    {
        Trace.TraceInformation($"{_queuedTasks.Count}{_maxConcurrency}");

        lock (_queueLock)
        {
            if (_queuedTasks.Count != 0)
            {
                _queuedTasks.Enqueue(new Task(action));
                return _drainTask;
            }

            _queuedTasks.Enqueue(new Task(action));
            _drainTask = Task.Factory.StartNew(DrainQueue);
            return _drainTask;
        }
    }

    public static void ObserveFaults(this Task task)
    {
        task.ContinueWith(faultedTask =>
        {
            using IEnumerator<Exception> exceptions = ((IEnumerable<Exception>)faultedTask.Exception!.Flatten().InnerExceptions).GetEnumerator();
            for (; exceptions.MoveNext(); HandleTaskException(exceptions.Current!))
            {
            }
        }, TaskContinuationOptions.OnlyOnFaulted);
    }

    static void HandleTaskException(Exception ex) => Log.Error(ex);

    private static void DrainQueue()
    {
        while (_queuedTasks.Any(x => x.Status == TaskStatus.Created))
        {
            if (_queuedTasks.Count(x => x.Status == TaskStatus.Running || x.Status == TaskStatus.WaitingToRun) >= 4)
                continue;

            try
            {
                Task? newTask;
                lock (_queueLock)
                    _queuedTasks.TryDequeue(out newTask);
                newTask?.RunSynchronously();
            }
            catch
            {
            }
        }
    }
}
