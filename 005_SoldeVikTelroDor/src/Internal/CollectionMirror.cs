/*
 * Keeps a converted copy of a source sequence, turning each T0 into a T1 through the abstract
 * ConvertItem. If the source raises INotifyCollectionChanged, the copy is an ObservableCollection
 * that OnCollectionChanged keeps in step, and every insertion or removal is reported through
 * ItemAdded or ItemRemoved. Otherwise the copy is a one-time array snapshot. Once a non-null
 * source has been set, calling SetSource again throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class CollectionMirror<T0, T1>
    {
        /// <summary>
        /// Null until SetSource gets a non-null source; the change handlers cast it to
        /// IList&lt;T1&gt;, which works for the live-source case.
        /// </summary>
        private System.Collections.Generic.IEnumerable<T1> collection;

        /// <summary>
        /// Called once per item at setup, and again for every item that a later Add, Replace or
        /// Reset brings in.
        /// </summary>
        protected abstract T1 ConvertItem(T0 item);

        /// <summary>
        /// Initializes the <see cref="CollectionMirror{T0, T1}"/> based on a an <paramref name="items"/> and a conversion function.
        /// </summary>
        /// <param name="items"></param>
        public void SetSource(System.Collections.Generic.IEnumerable<T0> items)
        {
            var oldCollection = collection;

            // A null source leaves this field null, so only a non-null earlier source blocks
            // another call.
            if (oldCollection != null)
                throw new InvalidOperationException($"{nameof(collection)} is not supposed to be null; this resource will be disposed and needs to be recreated to set another source!");

            if (items is(INotifyCollectionChanged notifyCollectionChanged))
            {
                collection = new ObservableCollection<T1>(items.Select(ConvertItem));

                // Subscribed only after the copy is built, so items already present raise no
                // ItemAdded.
                notifyCollectionChanged.CollectionChanged += OnCollectionChanged;

                return;
            }

            // A null source gives a null copy, so Items then returns null.
            collection = items?.Select(ConvertItem).ToArray();
        }


        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedAction action = e.Action;
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        int offset = 0;
                        // The offset keeps several new items in source order: with
                        // NewStartingIndex 4 and two items, they go to indexes 4 and 5.
                        foreach (T1 item in e.NewItems.Cast<T0>().Select(ConvertItem))
                        {
                            ((IList<T1>)collection).Insert(e.NewStartingIndex + offset, item);
                            OnItemAdded(item);
                            offset++;
                        }
                        break;
                    }

                case NotifyCollectionChangedAction.Remove:
                    {
                        // Each removal shifts later items down, so the same index is read every
                        // time: OldStartingIndex 2 with three items removes what were indexes 2, 3
                        // and 4.
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            T1 item = ((IList<T1>)collection)[e.OldStartingIndex];
                            ((IList<T1>)collection).RemoveAt(e.OldStartingIndex);
                            OnItemRemoved(item);
                        }
                        break;
                    }

                case NotifyCollectionChangedAction.Replace:
                    {
                        // Old items are removed before new ones are inserted, so both index sets
                        // refer to the list at the moment each step runs.
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            T1 item = ((IList<T1>)collection)[e.OldStartingIndex];
                            ((IList<T1>)collection).RemoveAt(e.OldStartingIndex);
                            OnItemRemoved(item);
                        }

                        int offset = 0;
                        foreach (T1 item in e.NewItems.Cast<T0>().Select(ConvertItem))
                        {
                            ((IList<T1>)collection).Insert(e.NewStartingIndex + offset, item);
                            OnItemAdded(item);
                            offset++;
                        }
                        break;
                    }

                case NotifyCollectionChangedAction.Move:
                    {
                        // Moved items are buffered, then reinserted from NewStartingIndex; no
                        // ItemAdded or ItemRemoved is raised for a move.
                        T1[] movedItems = new T1[e.OldItems.Count];
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            movedItems[i] = ((IList<T1>)collection)[e.OldStartingIndex];
                            ((IList<T1>)collection).RemoveAt(e.OldStartingIndex);
                        }

                        int offset = 0;
                        foreach (T1 item in movedItems)
                        {
                            ((IList<T1>)collection).Insert(e.NewStartingIndex + offset, item);
                            offset++;
                        }
                        break;
                    }

                case NotifyCollectionChangedAction.Reset:
                    {
                        // Every current item is reported as removed before the list is rebuilt
                        // from the source.
                        foreach (T1 item in collection)
                        {
                            OnItemRemoved(item);
                        }

                        ((IList<T1>)collection).Clear();

                        // After a reset the event carries no items, so the sender, taken to be the
                        // source sequence, is read again in full.
                        foreach (T1 item in ((IEnumerable<T0>)sender).Select(ConvertItem))
                        {
                            ((IList<T1>)collection).Add(item);
                            OnItemAdded(item);
                        }
                        break;
                    }

                default:
                    // Any action outside the five handled ones throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public event ProgressHandler<CollectionMirror<T0, T1>, ItemEventArgs<T1>> ItemRemoved;

        private void OnItemRemoved(T1 item)
        {
            // Copying the delegate first means a handler unsubscribed after the null check cannot
            // cause a null call.
            ProgressHandler<CollectionMirror<T0, T1>, ItemEventArgs<T1>> itemRemoved = ItemRemoved;
            if (itemRemoved != null)
            {
                itemRemoved(this, new ItemEventArgs<T1>(item));
            }
        }

        public event ProgressHandler<CollectionMirror<T0, T1>, ItemEventArgs<T1>> ItemAdded;

        private void OnItemAdded(T1 item)
        {
            ProgressHandler<CollectionMirror<T0, T1>, ItemEventArgs<T1>> itemAdded = ItemAdded;
            if (itemAdded != null)
            {
                itemAdded(this, new ItemEventArgs<T1>(item));
            }
        }

        /// <summary>
        /// Gets the collection.
        /// </summary>
        public IEnumerable<T1> Items => collection;
    }
}
