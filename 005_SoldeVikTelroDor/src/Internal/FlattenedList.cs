/*
 * Presents several source sequences, held in an observable outer collection, as one read-only list
 * whose items are the sources' items laid end to end, and reports changes in flat positions. Two
 * handlers keep the bookkeeping current. OnSourcesChanged reacts when whole sources are added,
 * removed, replaced, moved or reset, and OnSourceChanged reacts when items change inside one
 * subscribed source. Both update a list of starting offsets and the cached Count, then raise
 * CollectionChanged with indexes translated into the flat list. The indexer reads through the
 * offsets, while enumeration walks the sources live.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Each source must implement INotifyCollectionChanged, since it is cast to that when added. It
    /// must also implement IList&lt;T&gt; or IReadOnlyList&lt;T&gt; for the indexer to read from
    /// it.
    /// </summary>
    internal sealed class FlattenedList<T> : IReadOnlyList<T>, INotifyCollectionChanged
    {
        /// <summary>
        /// Callers edit this outer collection through SourceCollections, and every edit is handled
        /// by OnSourcesChanged.
        /// </summary>
        private readonly ObservableCollection<IEnumerable<T>> sources;
        /// <summary>
        /// offsets[i] is the flat index of source i's first item, so source i spans from offsets[i]
        /// up to the next offset, or up to Count for the last source. For example, sources of 3, 0
        /// and 4 items give [0, 3, 3] and Count 7.
        /// </summary>
        private readonly List<int> offsets = new List<int>();
        /// <summary>
        /// Inner sources currently carrying OnSourceChanged, kept so UnsubscribeAll can detach
        /// them.
        /// </summary>
        private readonly List<INotifyCollectionChanged> subscribed = new List<INotifyCollectionChanged>();
        /// <summary>
        /// Running total of items, adjusted by each change rather than recounted.
        /// </summary>
        private int itemCount;
        private NotifyCollectionChangedEventHandler collectionChanged;
        
        public ObservableCollection<IEnumerable<T>> SourceCollections => this.sources;

        public FlattenedList()
        {
            this.sources = new ObservableCollection<IEnumerable<T>>();
            // Hooked before any source exists, so every source added later passes through
            // OnSourcesChanged and gets an offset.
            this.sources.CollectionChanged += this.OnSourcesChanged;
        }
        
        private void Subscribe(INotifyCollectionChanged source)
        {
            this.subscribed.Add(source);
            source.CollectionChanged += this.OnSourceChanged;
        }

        private void Unsubscribe(INotifyCollectionChanged source)
        {
            this.subscribed.Remove(source);
            source.CollectionChanged -= this.OnSourceChanged;
        }

        private void UnsubscribeAll()
        {
            // Detaches the handler from each tracked source, then empties the tracking list.
            foreach (var source in this.subscribed.ToList())
                source.CollectionChanged -= this.OnSourceChanged;

            this.subscribed.Clear();
        }

        private void OnSourcesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Flat position of the new block: the start of the source now being displaced,
                    // or Count when appending, where NewStartingIndex equals the number of
                    // offsets.
                    int addIndex = this.offsets.Count > e.NewStartingIndex ? this.offsets[e.NewStartingIndex] : this.Count;
                    int added = 0;
                    for (int i = 0; i < e.NewItems.Count; ++i)
                    {
                        // Each new source starts where the previous new one ended. For example,
                        // inserting a 4-item source at index 1 into offsets [0, 3] with Count 5
                        // inserts 3 here.
                        this.offsets.Insert(e.NewStartingIndex + i, addIndex + added);
                        int sourceCount = ((IEnumerable<T>)e.NewItems[i]).Count();
                        added += sourceCount;
                        this.Subscribe((INotifyCollectionChanged)e.NewItems[i]);
                    }
                    // Sources after the inserted block move right by the total added. In the
                    // example, offsets become [0, 3, 7] and Count becomes 9.
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < this.offsets.Count; ++i)
                        this.offsets[i] += added;
                    this.Count += added;
                    // The event lists the individual items of all new sources, starting at the
                    // flat addIndex.
                    List<T> addedItems = e.NewItems.OfType<object>().SelectMany(items => (IEnumerable<T>)items).ToList();
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, (IList)addedItems, addIndex));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Read before any removal, so this is the flat start of the removed block.
                    int removeIndex = this.offsets[e.OldStartingIndex];
                    int removed = 0;
                    foreach (IEnumerable<T> items in e.OldItems)
                    {
                        // Always removes at the same index, because each RemoveAt shifts the
                        // following offsets down.
                        this.offsets.RemoveAt(e.OldStartingIndex);
                        removed += items.Count();
                        this.Unsubscribe((INotifyCollectionChanged)items);
                    }
                    for (int i = e.OldStartingIndex; i < this.offsets.Count; ++i)
                        this.offsets[i] -= removed;
                    this.Count -= removed;
                    List<T> removedItems = e.OldItems.OfType<object>().SelectMany(items => (IEnumerable<T>)items).ToList();
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, (IList)removedItems, removeIndex));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Only in-place replacement is supported; differing old and new positions
                    // throw.
                    if (e.OldStartingIndex != e.NewStartingIndex)
                        throw new InvalidOperationException();
                    int replaceIndex = this.offsets[e.NewStartingIndex];
                    int replacedOld = 0;
                    foreach (IEnumerable<T> items in e.OldItems)
                    {
                        this.offsets.RemoveAt(e.OldStartingIndex);
                        replacedOld += items.Count();
                        this.Unsubscribe((INotifyCollectionChanged)items);
                    }
                    for (int i = e.OldStartingIndex; i < this.offsets.Count; ++i)
                        this.offsets[i] -= replacedOld;
                    // Offsets for the new sources are inserted at the old position with the same
                    // steps as Add, so the old and new blocks may differ in length.
                    int replacedNew = 0;
                    for (int i = 0; i < e.NewItems.Count; ++i)
                    {
                        this.offsets.Insert(e.NewStartingIndex + i, replaceIndex + replacedNew);
                        int sourceCount = ((IEnumerable<T>)e.NewItems[i]).Count();
                        replacedNew += sourceCount;
                        this.Subscribe((INotifyCollectionChanged)e.NewItems[i]);
                    }
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < this.offsets.Count; ++i)
                        this.offsets[i] += replacedNew;
                    // Net change in size; for example, replacing a 3-item source with a 5-item one
                    // adds 2.
                    this.Count += replacedNew - replacedOld;
                    List<T> newItems = e.NewItems.OfType<object>().SelectMany(items => (IEnumerable<T>)items).ToList();
                    List<T> oldItems = e.OldItems.OfType<object>().SelectMany(items => (IEnumerable<T>)items).ToList();
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, (IList)newItems, (IList)oldItems, replaceIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // A move is done as a removal followed by an insertion, and oldIndex is the
                    // block's flat start before it leaves.
                    int oldIndex = this.offsets[e.OldStartingIndex];
                    int moveRemoved = 0;
                    foreach (IEnumerable<T> items in e.OldItems)
                    {
                        this.offsets.RemoveAt(e.OldStartingIndex);
                        moveRemoved += items.Count();
                        this.Unsubscribe((INotifyCollectionChanged)items);
                    }
                    for (int i = e.OldStartingIndex; i < this.offsets.Count; ++i)
                        this.offsets[i] -= moveRemoved;
                    // Read after the removal, so the target position is measured in the list
                    // without the moved block.
                    int newIndex = this.offsets.Count > e.NewStartingIndex ? this.offsets[e.NewStartingIndex] : this.Count;
                    int moveAdded = 0;
                    for (int i = 0; i < e.NewItems.Count; ++i)
                    {
                        this.offsets.Insert(e.NewStartingIndex + i, newIndex + moveAdded);
                        int sourceCount = ((IEnumerable<T>)e.NewItems[i]).Count();
                        moveAdded += sourceCount;
                        this.Subscribe((INotifyCollectionChanged)e.NewItems[i]);
                    }
                    for (int i = e.NewStartingIndex + e.NewItems.Count; i < this.offsets.Count; ++i)
                        this.offsets[i] += moveAdded;
                    List<T> movedItems = e.NewItems.OfType<object>().SelectMany(items => (IEnumerable<T>)items).ToList();
                    // Count is left unchanged, since the same items are removed and re-added.
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, (IList)movedItems, newIndex, oldIndex));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Rebuilds offsets and Count by recounting each source in order.
                    this.offsets.Clear();
                    this.UnsubscribeAll();
                    int offset = 0;
                    foreach (IEnumerable<T> items in this.sources)
                    {
                        this.offsets.Add(offset);
                        offset += items.Count();
                    }
                    this.Count = offset;
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Handles a change inside one inner source. It shifts the offsets of the sources after it
        /// and re-raises the change with indexes moved by that source's own offset.
        /// </summary>
        private void OnSourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            INotifyCollectionChanged notifyCollectionChanged = (INotifyCollectionChanged)sender;
            IEnumerable<T> items = (IEnumerable<T>)sender;
            // IndexOf returns the first position holding this source.
            int sourceIndex = this.sources.IndexOf(items);
            NotifyCollectionChangedAction action = e.Action;
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                    int addedCount = e.NewItems.Count;
                    // For example, with offsets [0, 3, 7], source 1 adding 2 items at its index 1
                    // gives flat index 3 + 1 = 4, offsets[2] becomes 9, and Count goes from 9 to
                    // 11.
                    int addIndex = this.offsets[sourceIndex] + e.NewStartingIndex;
                    for (int i = sourceIndex + 1; i < this.offsets.Count; ++i)
                        this.offsets[i] += addedCount;
                    this.Count += addedCount;
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, e.NewItems, addIndex));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    int removedCount = e.OldItems.Count;
                    int removeIndex = this.offsets[sourceIndex] + e.OldStartingIndex;
                    for (int i = sourceIndex + 1; i < this.offsets.Count; ++i)
                        this.offsets[i] -= removedCount;
                    this.Count -= removedCount;
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, e.OldItems, removeIndex));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    int newCount = e.NewItems.Count;
                    int oldCount = e.OldItems.Count;
                    // Offsets after the source shift by the net size change, which is 0 when the
                    // old and new item counts match.
                    int replaceIndex = this.offsets[sourceIndex] + e.OldStartingIndex;
                    for (int i = sourceIndex + 1; i < this.offsets.Count; ++i)
                        this.offsets[i] += newCount - oldCount;
                    this.Count += newCount - oldCount;
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, e.NewItems, e.OldItems, replaceIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // A move within one source keeps its length, so offsets and Count stay
                    // unchanged.
                    int newIndex = this.offsets[sourceIndex] + e.NewStartingIndex;
                    int oldIndex = this.offsets[sourceIndex] + e.OldStartingIndex;
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, e.OldItems, newIndex, oldIndex));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // The event does not carry the source's old length, so it is taken from the
                    // gap between offsets and compared with a fresh count.
                    int sourceCount = ((IEnumerable<T>)notifyCollectionChanged).Count();
                    int total;
                    // The last source has no following offset, so the total is its start plus its
                    // new count.
                    if (sourceIndex == this.sources.Count - 1)
                        total = this.offsets[sourceIndex] + sourceCount;
                    else {
                        // shrink is the old length minus the new length, and is negative when the
                        // source grew. For example, offsets [0, 3, 7] with Count 9 and source 1
                        // reset to 1 item give shrink 3, offsets [0, 3, 4] and Count 6.
                        int shrink = this.offsets[sourceIndex + 1] - this.offsets[sourceIndex] - sourceCount;
                        for (int i = sourceIndex + 1; i < this.offsets.Count; ++i)
                            this.offsets[i] -= shrink;
                        total = this.Count - shrink;
                    }
                    this.Count = total;
                    // A Reset is raised for the whole flat list, not just this source's range.
                    this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IEnumerator<T> GetEnumerator() => this.GetAllElements().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        /// <summary>
        /// Sources are read at enumeration time, so the result reflects their current contents;
        /// OfType&lt;object&gt; drops null entries before each is cast back.
        /// </summary>
        private IEnumerable<T> GetAllElements() => this.sources.OfType<object>().SelectMany(items => (IEnumerable<T>)items);

        /// <summary>
        /// Returns the running total rather than counting the sources.
        /// </summary>
        public int Count
        {
            get => this.itemCount;
            private set => this.itemCount = value;
        }

        /// <summary>
        /// Subscribers are combined without a lock. Each pass builds a new delegate from the value
        /// read and stores it only if the field still holds that value, retrying otherwise so a
        /// concurrent add or remove is not lost.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler previous;
                NotifyCollectionChangedEventHandler current = this.collectionChanged;
                do
                {
                    previous = current;
                    NotifyCollectionChangedEventHandler combined = (NotifyCollectionChangedEventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, combined, previous);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                NotifyCollectionChangedEventHandler previous;
                NotifyCollectionChangedEventHandler current = this.collectionChanged;
                do
                {
                    previous = current;
                    NotifyCollectionChangedEventHandler remaining = (NotifyCollectionChangedEventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, remaining, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Reading the field once into a local means the delegate checked for null is the one
            // invoked, even if another thread unsubscribes in between.
            NotifyCollectionChangedEventHandler handler = this.collectionChanged;
            if (handler == null)
                return;
            handler(this, args);
        }

        public T this[int index]
        {
            get
            {
                // FindLastIndex picks the last source starting at or before index, which skips
                // empty sources sharing that start. For example, offsets [0, 3, 3] with index 3
                // pick source 2 at local index 0. A negative index gives -1, which the outer
                // collection's indexer rejects.
                int sourceIndex = this.offsets.FindLastIndex(offset => offset <= index);
                // A source that is neither IList<T> nor IReadOnlyList<T> makes the cast throw.
                return this.sources[sourceIndex] is IList<T> list ? list[index - this.offsets[sourceIndex]] : ((IReadOnlyList<T>)this.sources[sourceIndex])[index - this.offsets[sourceIndex]];
            }
        }
    }
}
