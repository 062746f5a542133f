/*
 * Runs a caller-supplied action on a BackgroundWorker and reports the outcome through a completion
 * callback as a Result with a status and any exception. The action receives a function it should
 * poll to learn whether Cancel was requested; cancellation is cooperative and only takes effect
 * when the action checks it and returns. Each Run creates a fresh worker, and that worker is
 * detached and disposed when it completes, before the callback runs.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class BackgroundTaskRunner
    {
        public class Result
        {
            private ToolResult status;
            private Exception error;

            public ToolResult Status
            {
                get
                {
                    return this.status;
                }
                set
                {
                    this.status = value;
                }
            }

            public Exception Error
            {
                get
                {
                    return this.error;
                }
                set
                {
                    this.error = value;
                }
            }

            public Result()
            {
            }
        }

        private BackgroundWorker worker;
        private readonly Action<Func<bool>> doWork;
        private readonly Action<BackgroundTaskRunner.Result> completed;

        public BackgroundTaskRunner(Action<Func<bool>> doWork, Action<BackgroundTaskRunner.Result> completed)
        {
            this.doWork = doWork;
            this.completed = completed;
        }

        public void Run()
        {
            this.CreateWorker();
            this.worker.RunWorkerAsync();
        }

        public void Cancel()
        {
            // Before Run and after completion the field is null, so Cancel is then a no-op.
            BackgroundWorker backgroundWorker = this.worker;
            if (backgroundWorker == null)
            {
                return;
            }
            backgroundWorker.CancelAsync();
        }

        private void CreateWorker()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            this.worker = backgroundWorker;
            this.worker.DoWork += new DoWorkEventHandler(this.OnDoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = (BackgroundWorker)sender;
            // A cancel requested before the work starts skips the action entirely.
            e.Cancel = backgroundWorker.CancellationPending;
            if (e.Cancel)
            {
                return;
            }
            try
            {
                Action<Func<bool>> action = this.doWork;
                if (action == null)
                {
                    return;
                }
                action(() => backgroundWorker.CancellationPending);
            }
            finally
            {
                // Re-read after the action returns or throws, so a cancel requested while it ran
                // is reported as cancelled even if the action finished its work.
                e.Cancel = backgroundWorker.CancellationPending;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Released before the callback so the callback can call Run again and get a new worker
            // without these handlers being removed from it.
            this.ReleaseWorker();
            Action<BackgroundTaskRunner.Result> action = this.completed;
            if (action == null)
            {
                return;
            }
            BackgroundTaskRunner.Result result = new BackgroundTaskRunner.Result();
            // Cancellation is checked first, then error: cancelled gives Cancel, an exception
            // gives Failure with Error set, otherwise Success.
            result.Status = e.Cancelled ? ToolResult.Cancel : (e.Error != null ? ToolResult.Failure : ToolResult.Success);
            result.Error = e.Error;
            action(result);
        }

        private void ReleaseWorker()
        {
            BackgroundWorker backgroundWorker = this.worker;
            if (backgroundWorker == null)
            {
                return;
            }
            backgroundWorker.DoWork -= new DoWorkEventHandler(this.OnDoWork);
            this.worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
            this.worker.Dispose();
            this.worker = null;
        }
    }
}
