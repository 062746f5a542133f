/*
 * Exposes an awaitable query as an observable list that fills itself in the background. The first
 * read through Value, enumeration or the indexer starts DoTask. DoTask awaits the query's sequence
 * of item tasks, awaits each one in order and appends its result to an inner ObservableCollection.
 * That collection's change events are re-raised with this list as sender. Once every item is
 * added, LoadTask completes, and ToDeferredSequence, GetAwaiter and OfType all wait on it. Reset
 * clears the items and loads again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

#nullable enable

public sealed class AsyncLoadedCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
{
    private readonly TaskCompletionSource<IEnumerable<T>> _valueDeferred = new TaskCompletionSource<IEnumerable<T>>();

#pragma warning disable 414, 67
    private TaskAwaiter<IEnumerable<Task<T>>>? _awaiter;

    private bool _isLoaded;
    private bool _isLoading;
#pragma warning restore 414, 67
    private readonly IAwaitableQuery<T> _asyncEnumerable;
    private readonly ObservableCollection<T> _observable = new ObservableCollection<T>(); 
    private bool _started;
    
    public AsyncLoadedCollection(IAwaitableQuery<T>? asyncEnumerable)
    {
        // A null query is replaced by one built from an empty sequence, so the loader still runs
        // its normal path.
        _asyncEnumerable = asyncEnumerable ?? AsyncSequenceHelpers.ToAsyncSequence<T>(Enumerable.Empty<T>(), false);
        _observable.CollectionChanged += RelayChange;
    }

    /// <summary>
    /// Re-raising with this object as sender makes loader additions and direct edits look to bound
    /// views like changes of this list.
    /// </summary>
    private void RelayChange(object? sender, NotifyCollectionChangedEventArgs e) => CollectionChanged?.Invoke(this, e);
    
    /// <summary>
    /// Clears the underlying collection and populates it again with items as they become available, meanwhile notifying
    /// the collection that it has changed on each item addition
    /// </summary>
    public void Reset()
    {
        // Clear raises its own change event, and lowering the flag lets DoTask pass its guard.
        // LoadTask, once completed, is not replaced, but its result is the inner collection
        // itself, so it shows the reloaded items.
        Clear();
        _started = false;
        DoTask();
    }

    /// <summary>
    /// Callers never wait on this async void method, so getters return whatever has loaded so far.
    /// The _started flag makes repeated reads start only one load.
    /// </summary>
    private async void DoTask()
    {
        if (!_started)
        {
            _started = true;
            IsLoading = true;
            
            try
            {
                _awaiter = _asyncEnumerable.GetAwaiter2();
                // The wrapper struct supplies the GetAwaiter method that await needs, so the
                // stored awaiter can be awaited directly.
                var tasks = await new AwaiterAwaitable<IEnumerable<Task<T>>>(TaskExtensions.ToAwaiter2(_awaiter.Value));
                foreach (var task in tasks)
                {
                    // Items are awaited in sequence order, so one slow item holds back later ones
                    // that have already finished.
                    T t = await task;
                    _observable.Add(t);
                }

                // If the query or any item throws, the empty catch ends the load with the items
                // added so far and skips this line, so LoadTask stays pending.
                _valueDeferred.TrySetResult(_observable);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception) { }
            finally
            {
                IsLoading = false;
                // This runs after failures too, so IsLoaded means the attempt ended, not that it
                // succeeded.
                IsLoaded = true;
            }

        }
    }

    public IEnumerable<T> Value
    {
        get
        {
            DoTask();
            return _observable;
        }
    }

    public Task<IEnumerable<T>> LoadTask => _valueDeferred.Task;

    public bool IsLoading
    {
        get => _isLoading;
        private set
        {
            _isLoading = value;
            OnPropertyChanged(nameof(IsLoading));
        }
    }

    public bool IsLoaded
    {
        get => _isLoaded;
        private set
        {
            _isLoaded = value;
            OnPropertyChanged(nameof(IsLoaded));
        }
    }

    /// <summary>
    /// Because this is built from LoadTask, its consumers see no items until the whole load
    /// finishes.
    /// </summary>
    public IAwaitableQuery<T> ToDeferredSequence() => AsyncSequenceHelpers.FromTaskSequence<T>(_valueDeferred.Task, false);

    public TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter() => ToDeferredSequence().GetAwaiter2();

    public IAwaitableQuery<TResult> OfType<TResult>()
    {
        var query = ToDeferredSequence();
        var filtered = AsyncSequenceHelpers.Where<T>(query, i => i is TResult);
        // Casting through object lets an unconstrained T convert to TResult, and the filter above
        // ensures the cast holds.
        return AsyncSequenceHelpers.Select<T, TResult>(filtered, i => (TResult)(object)i!);
    }
    
    public IEnumerator<T> GetEnumerator() => Value.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => Value.GetEnumerator();

    

    public void Add(T item) => _observable.Add(item);

    public void Clear() => _observable.Clear();

    public bool Contains(T item) => _observable.Contains(item);

    public void CopyTo(T[] array, int arrayIndex) => _observable.CopyTo(array, arrayIndex);

    public bool Remove(T item) => _observable.Remove(item);

    /// <summary>
    /// Count does not start loading, so it reads 0 until some triggering access.
    /// </summary>
    public int Count => _observable.Count;

    public bool IsReadOnly => ((ICollection<T>)_observable).IsReadOnly;

    public int IndexOf(T item) => _observable.IndexOf(item);

    public void Insert(int index, T item) => _observable.Insert(index, item);

    public void RemoveAt(int index) => _observable.RemoveAt(index);

    public T this[int index]
    {
        get
        {
            DoTask();
            // While loading is in progress, an index past the items added so far throws, as the
            // ObservableCollection indexer does.
            return _observable[index];
        }
        set => _observable[index] = value;
    }

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

#nullable disable
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Holds a finished or pending TaskAwaiter and hands it back from GetAwaiter.
    /// </summary>
    private readonly struct AwaiterAwaitable<TResult>
    {
        private readonly TaskAwaiter<TResult> _inner;

        public AwaiterAwaitable(TaskAwaiter<TResult> inner)
        {
            _inner = inner;
        }

        public TaskAwaiter<TResult> GetAwaiter() => _inner;
    }
}
