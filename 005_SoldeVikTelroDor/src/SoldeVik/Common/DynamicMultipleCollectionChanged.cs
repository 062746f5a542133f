/*
 * Presents a list of element sequences as one flat, read-only list. It keeps a table of starting
 * offsets so that an element can be found by flat index without walking every sequence. Sequences
 * enter and leave only through WrappedCollections. Its change handler updates the offsets and
 * Count, attaches item_CollectionChanged to each added sequence, and re-raises the change to
 * listeners with flattened items and flat positions. Enumeration reads the current sequences
 * lazily, while the indexer and Count depend on the offset table being in step with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace SoldeVik.Common
{
    /// <summary>
    /// Dynamic readonly view of several collections. Allows notification when the wrapped collections change
    /// (only if the wrapped collections inherit from <see cref="System.Collections.Specialized.INotifyCollectionChanged"/> such as <see cref="ObservableCollection{T}"/> does).
    /// </summary>
    /// <typeparam name="TElement"></typeparam>
    public partial class DynamicMultipleCollectionChanged<TElement> : IEnumerable, INotifyCollectionChanged, IReadOnlyList<TElement>
    {
        /// <summary>
        /// Outer list of sequences; every element added to it must implement
        /// INotifyCollectionChanged, because the change handler casts each one and a failed cast
        /// throws.
        /// </summary>
        private readonly ObservableCollection<IEnumerable<TElement>> wrappedCollections;

        public ObservableCollection<IEnumerable<TElement>> WrappedCollections { get { return wrappedCollections; } }
        /// <summary>
        /// accumulatedCounts[i] is the flat index at which wrapped collection i starts, the sum of
        /// the sizes before it; for sizes 2, 3, 4 it holds 0, 2, 5 and Count is 9. An empty
        /// collection repeats the previous value.
        /// </summary>
        private readonly List<int> accumulatedCounts = new List<int>();

        /// <summary>
        /// List of subscribed collections.
        /// </summary>
        /// <remarks>
        /// The list is necessary, because once a collection item raises a
        /// <see cref="System.Collections.Specialized.NotifyCollectionChangedAction.Remove"/>
        /// event, then he <see cref="INotifyCollectionChanged"/> (ex. Dictionary&lt;,&gt;)is apparently re-constructed and we loose the previously subscribed event handler.
        /// </remarks>
        private readonly List<INotifyCollectionChanged> age_collections = new List<INotifyCollectionChanged>();

        public DynamicMultipleCollectionChanged()
        {
            wrappedCollections = new ObservableCollection<IEnumerable<TElement>>();
            // The only place this handler is attached, so changes made through WrappedCollections
            // are the only way the view learns of added or removed collections.
            wrappedCollections.CollectionChanged += wrappedCollections_CollectionChanged;
        }

        private void subscribe_on_item_changed(INotifyCollectionChanged col)
        {
            age_collections.Add(col);
            col.CollectionChanged += item_CollectionChanged;
        }

        private void unsubscribe_on_item_changed(INotifyCollectionChanged col)
        {
            age_collections.Remove(col);
            col.CollectionChanged -= item_CollectionChanged;
        }

        private void reset_subscribe_on_item_changed()
        {
            // Iterates a copy because the list is cleared right after, and detaches from every
            // recorded collection, whether or not it is still wrapped.
            foreach (INotifyCollectionChanged col in age_collections.ToList())
                col.CollectionChanged -= item_CollectionChanged;
            age_collections.Clear();
        }

        /// <summary>
        /// Turns a change of the outer list into offset updates and a re-raised event with
        /// flattened items. Add, Remove, Replace and Move patch only the affected offsets and
        /// return early; Reset falls through to a full recount after the switch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0")]
        private void wrappedCollections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Offset of the collection currently at the insert position, or Count when
                    // appending at the end. Example: sizes 2 and 3 (offsets 0, 2), inserting a
                    // 4-element list at 1 gives newIndex 2 and offsets 0, 2, 2; the shift below
                    // makes them 0, 2, 6 and Count becomes 9.
                    int newIndex = (accumulatedCounts.Count > e.NewStartingIndex) ? accumulatedCounts[e.NewStartingIndex] : Count;
                    int totalAdded = 0;
                    for (int k = 0; k < e.NewItems.Count; k++)
                    {
                        // Each new collection starts where the previous new one ends.
                        accumulatedCounts.Insert(e.NewStartingIndex + k, newIndex + totalAdded);
                        int incr = ((IEnumerable<TElement>)e.NewItems[k]).Count();
                        totalAdded += incr;
                        subscribe_on_item_changed((INotifyCollectionChanged)e.NewItems[k]);
                    }
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] += totalAdded;

                    Count += totalAdded;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Add,
                        e.NewItems.OfType<object>().SelectMany(o => (IEnumerable<TElement>)o).ToList(),
                        newIndex));
                    return;
                case NotifyCollectionChangedAction.Remove:
                    // The start offset is read before anything is removed; RemoveAt repeats on the
                    // same position because the list closes up after each removal. Sizes are taken
                    // from the removed collections as they are now.
                    int startF = accumulatedCounts[e.OldStartingIndex], differenceF = 0;
                    foreach (IEnumerable<TElement> oldItems in e.OldItems.Cast<IEnumerable<TElement>>())
                    {
                        accumulatedCounts.RemoveAt(e.OldStartingIndex);
                        differenceF += oldItems.Count();
                        unsubscribe_on_item_changed((INotifyCollectionChanged)oldItems);
                    }
                    for (int i = e.OldStartingIndex; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] -= differenceF;
                    Count -= differenceF;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Remove,
                        e.OldItems.OfType<object>().SelectMany(o => (IEnumerable<TElement>)o).ToList(),
                        startF));
                    return;
                case NotifyCollectionChangedAction.Replace:
                    // Only in-place replacement is handled; differing indexes throw.
                    if (e.NewStartingIndex != e.OldStartingIndex)
                    {
                        throw new InvalidOperationException("Specified NewStartingIndex does not corresponds to OldStartingIndex.");
                    }

                    // Replace is a remove followed by an insert at the same position, and the new
                    // items are reported from the old first flat index.
                    int old_item_first_new_index = accumulatedCounts[e.NewStartingIndex], replaced_count = 0;
                    foreach (IEnumerable<TElement> oldItems in e.OldItems.Cast<IEnumerable<TElement>>())
                    {
                        accumulatedCounts.RemoveAt(e.OldStartingIndex);
                        replaced_count += oldItems.Count();
                        unsubscribe_on_item_changed((INotifyCollectionChanged)oldItems);
                    }
                    for (int i = e.OldStartingIndex; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] -= replaced_count;

                    int totalNewItemChanged = 0;
                    for (int k = 0; k < e.NewItems.Count; k++)
                    {
                        accumulatedCounts.Insert(e.NewStartingIndex + k, old_item_first_new_index + totalNewItemChanged);
                        int incr = ((IEnumerable<TElement>)e.NewItems[k]).Count();
                        totalNewItemChanged += incr;
                        subscribe_on_item_changed((INotifyCollectionChanged)e.NewItems[k]);
                    }
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] += totalNewItemChanged;

                    Count += totalNewItemChanged - replaced_count;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Replace,
                        e.NewItems.OfType<object>().SelectMany(o => (IEnumerable<TElement>)o).ToList(),
                        e.OldItems.OfType<object>().SelectMany(o => (IEnumerable<TElement>)o).ToList(),
                        old_item_first_new_index));
                    return;
                case NotifyCollectionChangedAction.Move:
                    // Count is left unchanged here, since the same collections are taken out and
                    // put back; they are also unsubscribed and subscribed again along the way.
                    int startM = accumulatedCounts[e.OldStartingIndex], difference_m = 0;
                    foreach (IEnumerable<TElement> oldItems in e.OldItems.Cast<IEnumerable<TElement>>())
                    {
                        accumulatedCounts.RemoveAt(e.OldStartingIndex);
                        difference_m += oldItems.Count();
                        unsubscribe_on_item_changed((INotifyCollectionChanged)oldItems);
                    }
                    for (int i = e.OldStartingIndex; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] -= difference_m;

                    // Read after removal, so NewStartingIndex is applied to the list with the
                    // moved collections already taken out; past the end means appending at Count
                    // less the moved sizes.
                    int newIndexM = (e.NewStartingIndex < accumulatedCounts.Count) ? accumulatedCounts[e.NewStartingIndex] : Count - difference_m;
                    int finalDifference = 0;
                    for (int k = 0; k < e.NewItems.Count; k++)
                    {
                        accumulatedCounts.Insert(e.NewStartingIndex + k, newIndexM + finalDifference);
                        int incr = ((IEnumerable<TElement>)e.NewItems[k]).Count();
                        finalDifference += incr;
                        subscribe_on_item_changed((INotifyCollectionChanged)e.NewItems[k]);
                    }
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < accumulatedCounts.Count; i++)
                        accumulatedCounts[i] += finalDifference;

                    // The event gives the new flat position first, then the old one.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Move,
                        e.NewItems.OfType<object>().SelectMany(o => (IEnumerable<TElement>)o).ToList(),
                        newIndexM, startM));
                    return;
                case NotifyCollectionChangedAction.Reset:
                    // Only offsets and subscriptions are dropped here; the loop after the switch
                    // rebuilds the offsets and Count from the collections now wrapped.
                    accumulatedCounts.Clear();
                    reset_subscribe_on_item_changed();
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Full recount: each collection's offset is the running total of the sizes before it.
            int realCount = 0;
            foreach (var wrappedCollection in wrappedCollections)
            {
                accumulatedCounts.Add(realCount);
                realCount += wrappedCollection.Count();
            }
            Count = realCount;

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return rawcollection().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<TElement> rawcollection()
        {
            // Flattens the wrapped collections lazily, so enumeration sees them as they are when
            // it runs, independent of the offset table.
            return (from wrappedCollection in wrappedCollections.OfType<object>() select (IEnumerable<TElement>)wrappedCollection).SelectMany(wrappedCollection => wrappedCollection);
        }

        /// <summary>
        /// Set only by the change handler, to the total of the wrapped collections' sizes as they
        /// were when each change was processed.
        /// </summary>
        public int Count { get; private set; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Copied to a local so the handler cannot become null between the check and the call.
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
        }

        public TElement this[int index]
        {
            get
            {
                // The group is the last one whose offset is not greater than index: the first
                // offset greater than index, minus one. FindIndex gives -1 when no offset is
                // larger, so -2 selects the last group. Example: offsets 0, 2, 6 and index 4 give
                // group 1 and local index 2; index 7 gives group 2 and local index 1. Empty
                // collections share an offset with the next one and are never selected.
                int foundGroupIndex = accumulatedCounts.FindIndex(i => i > index) - 1;
                if (foundGroupIndex == -2)
                    foundGroupIndex = accumulatedCounts.Count() - 1;

                // Each wrapped collection must be an IList<TElement> or an
                // IReadOnlyList<TElement>; any other sequence fails the cast.
                if (wrappedCollections[foundGroupIndex] is IList<TElement> wc)
                    return wc[index - accumulatedCounts[foundGroupIndex]];
                else
                    return ((IReadOnlyList<TElement>)wrappedCollections[foundGroupIndex])[index - accumulatedCounts[foundGroupIndex]];
            }
        }
    }
}
