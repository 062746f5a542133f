/*
 * Caches a value produced once by an asynchronous factory and hands it out as a task. Callers go
 * through Value, which wraps the cached value once loaded or otherwise calls LoadValueAsync. That
 * method double-checks under an async lock so that only one caller runs the factory, while others
 * await the shared completion source. A failed load clears the loading task so a later call
 * retries, and ExecuteOperation clears all state so the next access loads again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal {
  /// <summary>
  /// Asynchronous infrastructure for lazy initialization.
  /// </summary>
  internal sealed class AsyncResource<T> : FailureSource where T: class {
    private readonly Func<Task<T>> valueFactory;
    /// <summary>
    /// Shared by all waiters; replaced after a failure or reset so later waiters don't see an old
    /// outcome.
    /// </summary>
    private TaskCompletionSource<T> completionSource =  new TaskCompletionSource<T>();
    private readonly AsyncLock asyncLock = ResourceScopes.drcg();
    private T loadedValue;
    private Task<T> loadingTask;
    private bool isLoaded;
    private EventHandler loaded;
    public AsyncResource(Func<Task<T>> value_factory) {
      valueFactory = value_factory;
    }

    /// <summary>
    /// Gets value of flag to indicate whether resource has been loaded.
    /// </summary>
    public bool IsLoaded {
      get {
        return isLoaded;
      }

      private set {
        isLoaded = value;
      }
    }

    private async Task<T> LoadValueAsync() {
      if (loadingTask != null) {
        // A load has already started, so wait on the shared source without taking the lock.
        var pending = await completionSource.Task;
        return pending;
      }

      using (await ScopeHelper.faoy(asyncLock)) {
        // Rechecked inside the lock because another caller may have started the load while this
        // one waited.
        if (loadingTask == null) {
          T resources;
          try {
            loadingTask = valueFactory();
            var resourcesTA = loadingTask;
            resources = await resourcesTA;
          } catch (Exception e) {
            // Clearing the task and swapping in a fresh source before faulting the old one lets
            // the next call retry, while callers already waiting on the old source get the
            // exception.
            loadingTask = null;
            var failedSource = completionSource;
            completionSource = new TaskCompletionSource<T>();
            failedSource.SetException(e);
            throw;
          }

          loadedValue = resources;
          completionSource.SetResult(loadedValue);

          // Set only after the result is published, so Value switches to the cached path only once
          // loadedValue holds it.
          IsLoaded = true;

          if (loaded != null) {
            loaded(this, EventArgs.Empty);
          }

          return loadedValue;
        }

        // Reached when another caller finished the load while this one waited for the lock.
        var resultsTA = TaskExtensions.ConfigureAwaitFalse(completionSource.Task);
        var results = await resultsTA;
        return results;
      }
    }

    public Task<T> Value {
      get {
        return IsLoaded ?
          TaskExtensions.ToTask(loadedValue) : LoadValueAsync();
      }
    }

    /// <summary>
    /// Returns the cached value without loading, which is null before a successful load or after a
    /// reset.
    /// </summary>
    public T ResultValue {
      get {
        return this.loadedValue;
      }
    }

    /// <summary>
    /// Clears the cached state so the next Value access runs the factory again.
    /// </summary>
    protected override void ExecuteOperation() {
      IsLoaded = false;
      loadedValue = default(T);
      loadingTask = null;
      completionSource = new TaskCompletionSource<T>();
    }

    /// <summary>
    /// A null resource converts to a completed task holding null.
    /// </summary>
    public static implicit operator Task<T>(AsyncResource<T> asyncResource) {
      return asyncResource == null ?
        Task.FromResult(default(T)) : asyncResource.Value;
    }

    #region Missing Task functions
    /// <summary>
    /// An async void method can't pass exceptions back to its caller, so failures go to the
    /// reporter instead.
    /// </summary>
    public async void Preload() {
      try {
        if (IsLoaded) {
          return;
        }
        await TaskExtensions.ConfigureAwaitFalse(LoadValueAsync());
      } catch (Exception e) {
        ExceptionReporter.fdsu(this, ExceptionWrapper.fdss(e));
      }
    }

    public async Task<R> Select<R>(Func<T, R> selector) {
      var source = await Value;
      return selector(source);
    }

    public async Task<R> Bind<R>(Func<T, Task<R>> binder) {
      var source = await Value;
      var result = await binder(source);
      return result;
    }

    #endregion

    #region Events
    public event EventHandler Loaded {
      // Repeats the combine until no other thread changed the handler between the read and the
      // swap.
      add {
        EventHandler oldHandler;
        EventHandler assumedHandler = loaded;
        do {
          oldHandler = assumedHandler;
          EventHandler newHandler =
            (EventHandler)Delegate.Combine(oldHandler, value);
          assumedHandler = Interlocked.CompareExchange(ref loaded, newHandler, oldHandler);
        } while (assumedHandler != oldHandler);
      }

      remove {
        EventHandler oldHandler;
        EventHandler assumedHandler = loaded;
        do {
          oldHandler = assumedHandler;
          EventHandler newHandler =
            (EventHandler)Delegate.Remove(oldHandler, value);
          assumedHandler = Interlocked.CompareExchange(ref loaded, newHandler, oldHandler);
        } while (assumedHandler != oldHandler);
      }
    }
    #endregion

    #region Await
    public TaskAwaiter<T> GetAwaiter3() {
      return Value.GetAwaiter();
    }
    #endregion
  }
}
