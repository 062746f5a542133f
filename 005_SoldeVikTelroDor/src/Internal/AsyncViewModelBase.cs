/*
 * Runs a derived class's asynchronous work through the explicitly implemented
 * IRunnableTask.RunAsync, which tracks IsBusy2 and IsComplete around the awaited
 * InitializeAsyncCore call and raises Finished on success or Faulted on failure. Because RunAsync
 * is explicit, callers must hold the object as IRunnableTask to start it.
 */
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base class for <see cref="IRunnableTask"/> implementations that run their work asynchronously
    /// </summary>
    internal abstract class AsyncViewModelBase : IRunnableTask
    {
        public bool IsBusy2 { get; private set; } = false;
        public bool IsComplete { get; private set; } = false;
        public event EventHandler Finished;
        public event EventHandler Faulted;

        protected abstract Task InitializeAsyncCore();
        /// <summary>
        /// Only clears IsComplete; it does not touch IsBusy2 or stop a run in progress.
        /// </summary>
        public void Reset()
        {
            IsComplete = false;
        }
        async Task IRunnableTask.RunAsync()
        {
            // Clearing IsComplete first means a rerun after a success does not report completion
            // until the new work ends.
            IsComplete = false;
            IsBusy2 = true;
            try
            {
                try
                {
                    await InitializeAsyncCore();
                    IsComplete = true;
                    Finished?.Invoke(this, EventArgs.Empty);
                }
                catch
                {
                    Faulted?.Invoke(this, EventArgs.Empty);
                    // Rethrowing after Faulted lets the awaiting caller see the original
                    // exception, and IsComplete stays false.
                    throw;
                }
            }
            finally
            {
                // Runs on success and failure alike, so IsBusy2 never stays true after RunAsync
                // ends.
                IsBusy2 = false;
            }
        }
    }
}
