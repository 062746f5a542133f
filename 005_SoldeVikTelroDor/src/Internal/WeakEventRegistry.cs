/*
 * Registers collection-change handlers whose target is held only weakly, so a listener can be
 * collected while the collection still raises events. Each registration is a WeakEventSubscription
 * kept in a shared, locked list and attached to the collection's event. It rebuilds and calls the
 * handler on each event and drops itself once its target or collection is gone. NotifyAll detaches
 * the entry that matches a given collection and handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class WeakEventRegistry
{
    /// <summary>
    /// The list is shared by all subscriptions and also serves as the lock; Monitor locks are
    /// reentrant, so Remove can lock again while NotifyAll holds it.
    /// </summary>
    private static readonly List<WeakEventSubscription> _weakRefs = new();

    public static void Subscribe(INotifyCollectionChanged collection, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) {
        lock (_weakRefs) {
            var subscription = new WeakEventSubscription(collection, eventHandler);
            _weakRefs.Add(subscription);
            collection.CollectionChanged += subscription.OnSourceCollectionChanged;
        }
    }

    public static void NotifyAll(INotifyCollectionChanged collection, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) {
        lock (_weakRefs) {
            // Iterates over a copy because Remove deletes entries from the list; the same pass
            // also sweeps out entries whose collection or target was collected.
            foreach (var item in _weakRefs.ToList()) {
                item.Remove(collection, eventHandler);
            }
        }
    }

    internal class WeakEventSubscription
    {
        private readonly WeakReference<object> _target;
        private readonly WeakReference<INotifyCollectionChanged> _collection;
        private readonly MethodInfo _method;
        private readonly Type _handlerType;

        /// <summary>
        /// Keeps the method and delegate type instead of the delegate itself, because holding the
        /// delegate would keep its target alive.
        /// </summary>
        public WeakEventSubscription(INotifyCollectionChanged collection, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) {
            _collection = new WeakReference<INotifyCollectionChanged>(collection);
            _target = new WeakReference<object>(eventHandler.Target);
            _method = eventHandler.Method;
            _handlerType = eventHandler.GetType();
        }

        public void Remove(INotifyCollectionChanged collection, EventHandler<NotifyCollectionChangedEventArgs> eventHandler) {
            if (_collection.TryGetTarget(out INotifyCollectionChanged ourCollection)) {
                if (_target.TryGetTarget(out var target)) {
                    // Both comparisons are by reference, so only the same collection instance and
                    // the same handler target instance match.
                    if (collection == ourCollection && eventHandler.Target == target) {
                        if (_method.Equals(eventHandler.Method)) {
                            collection.CollectionChanged -= OnSourceCollectionChanged;
                            lock (_weakRefs) {
                                _weakRefs.Remove(this);
                            }
                        }
                    }
                } else {
                    ourCollection.CollectionChanged -= OnSourceCollectionChanged;
                    lock (_weakRefs) {
                        _weakRefs.Remove(this);
                    }
                }
            } else {
                lock (_weakRefs) {
                    _weakRefs.Remove(this);
                }
            }
        }

        /// <summary>
        /// Builds a fresh delegate of the original type for each event, bound to the live target,
        /// and returns false when that target has been collected.
        /// </summary>
        private bool Invoke(object sender, NotifyCollectionChangedEventArgs collectionChangedEventArgs) {
            if (!_target.TryGetTarget(out var target)) return false;
            if (_method.IsStatic)
                _method.CreateDelegate(_handlerType).DynamicInvoke(new[] { sender, collectionChangedEventArgs });
            else
                _method.CreateDelegate(_handlerType, target).DynamicInvoke(new[] { sender, collectionChangedEventArgs });
            return true;
        }

        public void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (Invoke(sender, e))
                return;
            ((INotifyCollectionChanged)sender).CollectionChanged -= OnSourceCollectionChanged;
            lock (_weakRefs) {
                _weakRefs.Remove(this);
            }
        }
    }
}
