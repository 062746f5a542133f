/*
 * Wraps a Task so data-bound code can read its state through properties and be told when it
 * finishes. For an unfinished task the constructor starts MonitorTaskAsync, which waits for the
 * task and then raises PropertyChanged for the changed properties. An already finished task gets
 * no notifications, so readers must check its state directly.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

internal sealed class TaskNotifier<T> : INotifyPropertyChanged
{
    private PropertyChangedEventHandler propertyChanged;
    private Task<T> task;

    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            PropertyChangedEventHandler oldHandler;
            PropertyChangedEventHandler newHandler;

            do
            {
                oldHandler = this.propertyChanged;
                // Lock-free subscribe: retries until no other thread has replaced the delegate
                // between the read and the swap.
                newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
            } while (Interlocked.CompareExchange(ref this.propertyChanged, newHandler, oldHandler) != oldHandler);
        }

        remove
        {
            PropertyChangedEventHandler oldHandler;
            PropertyChangedEventHandler newHandler;

            do
            {
                oldHandler = this.propertyChanged;
                newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
            } while (Interlocked.CompareExchange(ref this.propertyChanged, newHandler, oldHandler) != oldHandler);
        }
    }

    public TaskNotifier(Task<T> task)
    {
        this.WrappedTask = task;
        if (task.IsCompleted)
        {
            return;
        }

        _ = this.MonitorTaskAsync(task);
    }

    private async Task MonitorTaskAsync(Task task)
    {
        try
        {
            // ConfigureAwait(true) resumes on the context captured when the constructor ran, so
            // handlers run there, for example on a UI thread.
            await task.ConfigureAwait(true);
        }
        catch
        {
            // Nothing to do here
        }

        // Exceptions are swallowed above because the outcome is exposed through IsFaulted and
        // Exception. The handler list is read once here, and with no subscriber nothing is raised.
        var handler = this.propertyChanged;
        if (handler is null)
        {
            return;
        }

        handler(this, new PropertyChangedEventArgs(nameof(this.WrappedTask)));
        // An empty property name tells listeners that all properties may have changed.
        handler(this, new PropertyChangedEventArgs(""));
        handler(this, new PropertyChangedEventArgs(""));

        if (task.IsCanceled)
        {
            handler(this, new PropertyChangedEventArgs(nameof(this.IsCanceled)));
        }
        else if (task.IsFaulted)
        {
            handler(this, new PropertyChangedEventArgs(nameof(this.IsFaulted)));
            handler(this, new PropertyChangedEventArgs(""));
            handler(this, new PropertyChangedEventArgs(""));
            handler(this, new PropertyChangedEventArgs(""));
        }
        else
        {
            handler(this, new PropertyChangedEventArgs(""));
            handler(this, new PropertyChangedEventArgs(nameof(this.Result)));
        }
    }

    public Task<T> WrappedTask
    {
        get => this.task;
        private set => this.task = value;
    }

    /// <summary>
    /// Returns default instead of reading Result on a failed or unfinished task, which would throw
    /// or block.
    /// </summary>
    public T Result => this.WrappedTask.Status == TaskStatus.RanToCompletion ? this.WrappedTask.Result : default;

    public TaskStatus Status => this.WrappedTask.Status;

    public bool IsCompleted => this.WrappedTask.IsCompleted;

    public bool IsIncomplete => !this.WrappedTask.IsCompleted;

    public bool IsSuccessful => this.WrappedTask.Status == TaskStatus.RanToCompletion;

    public bool IsCanceled => this.WrappedTask.IsCanceled;

    public bool IsFaulted => this.WrappedTask.IsFaulted;

    public AggregateException AggregateError => this.WrappedTask.Exception;

    /// <summary>
    /// Only the first inner exception is exposed; null when the task hasn't faulted.
    /// </summary>
    public System.Exception Exception => this.AggregateError?.InnerException;

    public string ErrorMessage => this.Exception?.Message;
}
