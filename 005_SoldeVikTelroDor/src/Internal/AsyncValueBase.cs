using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A value read through a task. Debounced: callers that ask while a read runs share that read.
/// </summary>
internal abstract class AsyncValueBase<T> : IValueAsync<T>
{
    private readonly Func<Task<T>> getter;
    private readonly bool debounced;
    private Task<T> running;

    protected AsyncValueBase(Func<Task<T>> getter, bool debounced)
    {
        this.getter = getter;
        this.debounced = debounced;
    }

    public Task<T> GetValueAsync()
    {
        if (!debounced)
            return getter();

        lock (this)
        {
            if (running == null || running.IsCompleted)
                running = getter();
            return running;
        }
    }
}
