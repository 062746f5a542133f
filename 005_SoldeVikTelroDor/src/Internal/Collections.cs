/*
 * Provides three internal collection helpers. WeakValueCache maps keys to weakly held values: it
 * returns a value that is still alive or builds and stores a new one through a caller factory, and
 * it queues sweeps of dead entries onto the thread pool. TreeObservableCollection is an
 * ObservableCollection that subscribes to its items and to their child collections, so one pair of
 * events reports changes anywhere in the tree. DelegateEnumerable turns a pair of delegates, or
 * one existing enumerator, into an IEnumerable.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Each key maps to a WeakReference, so a cached value can still be collected once no caller
    /// holds it, and a later lookup then rebuilds it. Every read and write of _cache happens inside
    /// lock (_cache).
    /// </summary>
    internal sealed class WeakValueCache<TKey, TValue> : IEnumerable<TValue>
        where TValue : class
    {
        private readonly Dictionary<TKey, WeakReference<TValue>> _cache = new Dictionary<TKey, WeakReference<TValue>>();
        private readonly AsyncLock _lock = new AsyncLock();
        /// <summary>
        /// Set only while a sweep holds the lock, so a sweep that starts at that moment returns
        /// early instead of waiting to repeat the work.
        /// </summary>
        private bool _cleaning;

        /// <summary>
        /// Runs the sweep on the thread pool and does not wait for it, so callers that hold the
        /// lock never block on their own cleanup.
        /// </summary>
        private void RemoveDeads()
        {
            Task.Run(new Action(RemoveDeadEntries));
        }

        private void RemoveDeadEntries()
        {
            if (_cleaning)
            {
                return;
            }

            lock (_cache)
            {
                _cleaning = true;
                // Drops every entry whose weak reference gives back null from GetTarget. This runs
                // under the same lock as lookups.
                _cache.RemoveWhere(kvp => kvp.Value.GetTarget() == null);
                _cleaning = false;
            }
        }

        /// <summary>
        /// Hands back the live cached value for the key, or calls valueFactory and caches its
        /// result. A null factory throws ArgumentNullException even when the key is already cached.
        /// </summary>
        public TValue GetOrCreate(TKey _key, Func<TValue> valueFactory)
        {
            if (valueFactory == null)
            {
                throw new ArgumentNullException();
            }

            lock (_cache)
            {
                if (_cache.TryGetValue(_key, out var existing))
                {
                    if (existing.TryGetTarget(out var value))
                    {
                        return value;
                    }

                    // The dead entry must go first, because Dictionary.Add below throws on a
                    // duplicate key.
                    _cache.Remove(_key);
                }

                // The factory runs while the lock is held, so other callers of this cache wait
                // until it returns. An exception from the factory leaves the key absent.
                var fresh = valueFactory();

                RemoveDeads();

                _cache.Add(_key, new WeakReference<TValue>(fresh));

                return fresh;
            }
        }

        /// <summary>
        /// The async form of GetOrCreate. The disposable from _lock.EnterAsync is held across the
        /// lookup, the awaited factory and the store, so the monitor lock is taken only around the
        /// dictionary access itself.
        /// </summary>
        public async Task<TValue> GetOrCreateAsync(TKey _key, Func<Task<TValue>> valueFactory)
        {
            if (valueFactory == null)
            {
                throw new ArgumentNullException();
            }

            using (await _lock.EnterAsync())
            {
                // C# does not allow await inside a lock block, so the monitor lock wraps only the
                // lookup and is released before the factory is awaited.
                lock (_cache)
                {
                    if (_cache.TryGetValue(_key, out var existing))
                    {
                        if (existing.TryGetTarget(out var value))
                        {
                            return value;
                        }

                        _cache.Remove(_key);
                    }
                }

                var fresh = await valueFactory().ConfigureAwait(false);

                RemoveDeads();
                lock (_cache)
                {
                    // The indexer overwrites rather than calling Add, so an entry stored for this
                    // key during the await does not throw.
                    _cache[_key] = new WeakReference<TValue>(fresh);
                }

                return fresh;
            }
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            RemoveDeads();
            lock (_cache)
            {
                // Copies the live targets into a list while locked, so enumeration walks a
                // snapshot and later changes to the cache do not affect it.
                return _cache.Values.GetAliveTargets().ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Items that are T1 have a child collection, which _childAccessor returns. TreeChanged and
    /// ItemPropertyChanged on this collection forward the matching events from those children, so
    /// one subscriber hears about every level.
    /// </summary>
    internal sealed class TreeObservableCollection<T0, T1> : ObservableCollection<T0> where T1 : T0
    {
        private readonly Func<T1, TreeObservableCollection<T0, T1>> _childAccessor;
        private NotifyCollectionChangedEventHandler _treeChanged;
        private PropertyChangedEventHandler _propertyChanged;

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _propertyChanged?.Invoke(sender, e);
        }

        private void OnTreeChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _treeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Removed items are unsubscribed and added items subscribed before the events are raised.
        /// An item that both implements INotifyPropertyChanged and is a T1 gets both subscriptions.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var ipc in e.OldItems.OfType<INotifyPropertyChanged>())
                {
                    ipc.PropertyChanged -= OnItemPropertyChanged;
                }

                foreach (var n in e.OldItems.OfType<T1>())
                {
                    _childAccessor(n).TreeChanged -= OnTreeChanged;
                    _childAccessor(n).ItemPropertyChanged -= OnItemPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var ipc in e.NewItems.OfType<INotifyPropertyChanged>())
                {
                    ipc.PropertyChanged += OnItemPropertyChanged;
                }

                foreach (var n in e.NewItems.OfType<T1>())
                {
                    _childAccessor(n).TreeChanged += OnTreeChanged;
                    _childAccessor(n).ItemPropertyChanged += OnItemPropertyChanged;
                }
            }

            // TreeChanged fires with this collection as the sender before the base
            // CollectionChanged. Events forwarded from children keep the child collection as their
            // sender.
            OnTreeChanged(this, e);

            base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Lock-free subscription. The loop reads the handler, combines, and swaps only if the
        /// field still holds what was read. If another thread changed A to A+B in between,
        /// CompareExchange returns A+B rather than A, and the loop combines again from A+B.
        /// </summary>
        public event NotifyCollectionChangedEventHandler TreeChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler newHandler;
                NotifyCollectionChangedEventHandler latestHandler;

                var current = _treeChanged;
                do
                {
                    latestHandler = current;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Combine(latestHandler, value);
                    current = Interlocked.CompareExchange(ref _treeChanged, newHandler, latestHandler);
                }
                while (current != latestHandler);
            }

            remove
            {
                NotifyCollectionChangedEventHandler newHandler;
                NotifyCollectionChangedEventHandler latestHandler;

                var current = _treeChanged;
                do
                {
                    latestHandler = current;
                    newHandler = (NotifyCollectionChangedEventHandler)Delegate.Remove(latestHandler, value);
                    current = Interlocked.CompareExchange(ref _treeChanged, newHandler, latestHandler);
                }
                while (current != latestHandler);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as TreeChanged, applied to the item property-changed handler.
        /// </summary>
        public event PropertyChangedEventHandler ItemPropertyChanged
        {
            add
            {
                PropertyChangedEventHandler newHandler;
                PropertyChangedEventHandler latestHandler;

                var current = _propertyChanged;
                do
                {
                    latestHandler = current;
                    newHandler = (PropertyChangedEventHandler)Delegate.Combine(latestHandler, value);
                    current = Interlocked.CompareExchange(ref _propertyChanged, newHandler, latestHandler);
                }
                while (current != latestHandler);
            }

            remove
            {
                PropertyChangedEventHandler newHandler;
                PropertyChangedEventHandler latestHandler;

                var current = _propertyChanged;
                do
                {
                    latestHandler = current;
                    newHandler = (PropertyChangedEventHandler)Delegate.Remove(latestHandler, value);
                    current = Interlocked.CompareExchange(ref _propertyChanged, newHandler, latestHandler);
                }
                while (current != latestHandler);
            }
        }
    }
    /// <summary>
    /// In delegate mode each enumerator asks hasNext, then takes the next value from factory. In
    /// enumerator mode the wrapped enumerator is returned as is.
    /// </summary>
    internal class DelegateEnumerable<T0> : IEnumerable<T0>
    {
        private readonly Func<T0> _factory;
        private readonly Func<bool> _hasNext;
        private readonly Action _close;
        private readonly IEnumerator<T0> _enumerator;
        /// <exception cref="ArgumentNullException" />
        public DelegateEnumerable(Func<T0> factory, Func<bool> hasNext, Action close = null)
        {
            _factory = factory;
            _hasNext = hasNext;
            _close = close;

            // The fields are assigned before the checks, but a null factory or hasNext still
            // throws from the constructor.
            if (factory == null)
                throw new ArgumentNullException();

            if (hasNext == null)
                throw new ArgumentNullException();
        }
        /// <exception cref="ArgumentNullException" />
        public DelegateEnumerable(IEnumerator<T0> enumerator)
        {
            if (enumerator == null)
                throw new ArgumentNullException();

            _enumerator = enumerator;
        }

        public IEnumerator<T0> GetEnumerator()
        {
            // The wrapped enumerator is returned as the same instance on every call. In delegate
            // mode a new DelegateEnumerator is created each time, but all of them share one set of
            // delegates and so one underlying source.
            return _enumerator ?? new DelegateEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class DelegateEnumerator : IEnumerator<T0>
        {
            private readonly DelegateEnumerable<T0> _source;

            public DelegateEnumerator(DelegateEnumerable<T0> source)
            {
                _source = source;
            }

            /// <summary>
            /// Calls factory only after hasNext returns true. When hasNext returns false, Current
            /// keeps the last value.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                if (_source._hasNext())
                {
                    Current = _source._factory();
                    return true;
                }
                return false;
            }

            void IEnumerator.Reset()
            {
                // Delegates cannot be rewound, so Reset always throws.
                throw new NotSupportedException();
            }

            public T0 Current { get; private set; }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Each enumerator's Dispose calls the shared close delegate, if one was given.
            /// Disposing two enumerators from one instance calls it twice.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (_source._close != null)
                    _source._close();
            }
        }
    }
}
