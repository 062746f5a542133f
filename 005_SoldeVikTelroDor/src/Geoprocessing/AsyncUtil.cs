using System;
using System.Threading.Tasks;
using System.Threading;

namespace SoldeVik.TelroDor.Geoprocessing
{
  // https://stackoverflow.com/questions/5095183/how-would-i-run-an-async-task-synchronously

  /// <summary>
  /// Helper for running "Task.Result" on new background thread in a blocking manner.
  /// </summary>
  public static class AsyncUtil
  {
    private static readonly TaskFactory _taskFactory = new
    TaskFactory(CancellationToken.None,
                TaskCreationOptions.None,
                TaskContinuationOptions.None,
                TaskScheduler.Default);

    /// <summary>
    /// Executes an async Task method synchronously, blocking the current thread until it completes.
    /// </summary>
    /// <param name="task">Task to execute.</param>
    public static void RunSync(Func<Task> task)
    {
      var resultTask = _taskFactory.StartNew(() => task()).Unwrap();
      resultTask.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Executes an async Task method which has a TResult return type synchronously
    /// </summary>
    /// <typeparam name="TResult">Return Type</typeparam>
    /// <param name="task">Task<typeparamref name="TResult"/> method to execute</param>
    public static TResult RunSync<TResult>(Func<Task<TResult>> task)
      => _taskFactory
          .StartNew(() => task())
          .Unwrap()
          .GetAwaiter()
          .GetResult();

  }
}
