/*
 * Builds a tree from nested observable collections, where each group item owns a child tree that
 * `fetchChildrenCollection` returns. When items enter or leave this collection,
 * `OnCollectionChanged` attaches or detaches handlers on the items and on their child trees.
 * Changes and item property notifications from any depth therefore bubble up through `TreeChanged`
 * and `TreeItemPropertyChanged` to the root. The sender passed along is the collection or item
 * that actually changed.
 */
namespace SoldeVik.Common
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    public class ObservableTree<TItem, TGroupItem> : ObservableCollection<TItem>
        where TGroupItem : TItem
    {
        /// <summary>
        /// Maps a group item to its child tree. It must return the same instance for a given item
        /// on every call, or the unsubscribe in `OnCollectionChanged` misses the tree that was
        /// subscribed to.
        /// </summary>
        private readonly System.Func<TGroupItem, ObservableTree<TItem, TGroupItem>> fetchChildrenCollection;

        private NotifyCollectionChangedEventHandler myTreeChanged;
        /// <summary>
        /// Both accessors use a lock-free loop: read the current delegate, build the combined or
        /// removed delegate, and publish it only if the field still holds what was read; otherwise
        /// retry.
        /// </summary>
        public event NotifyCollectionChangedEventHandler TreeChanged { add { NotifyCollectionChangedEventHandler treeChanged; NotifyCollectionChangedEventHandler comparand; do { treeChanged = myTreeChanged; comparand = treeChanged; treeChanged = System.Threading.Interlocked.CompareExchange(ref myTreeChanged, (NotifyCollectionChangedEventHandler)System.Delegate.Combine(comparand, value), comparand); } while ((object)treeChanged != (object)comparand); } remove { NotifyCollectionChangedEventHandler treeChanged; NotifyCollectionChangedEventHandler comparand; do { treeChanged = myTreeChanged; comparand = treeChanged; treeChanged = System.Threading.Interlocked.CompareExchange(ref myTreeChanged, (NotifyCollectionChangedEventHandler)System.Delegate.Remove(comparand, value), comparand); } while ((object)treeChanged != (object)comparand); } }

        private PropertyChangedEventHandler myTreeItemPropertyChanged;
        public event PropertyChangedEventHandler TreeItemPropertyChanged { add { PropertyChangedEventHandler treeItemPropertyChanged; PropertyChangedEventHandler comparand; do { treeItemPropertyChanged = myTreeItemPropertyChanged; comparand = treeItemPropertyChanged; treeItemPropertyChanged = System.Threading.Interlocked.CompareExchange(ref myTreeItemPropertyChanged, (PropertyChangedEventHandler)System.Delegate.Combine(comparand, value), comparand); } while ((object)treeItemPropertyChanged != (object)comparand); } remove { PropertyChangedEventHandler treeItemPropertyChanged; PropertyChangedEventHandler comparand; do { treeItemPropertyChanged = myTreeItemPropertyChanged; comparand = treeItemPropertyChanged; treeItemPropertyChanged = System.Threading.Interlocked.CompareExchange(ref myTreeItemPropertyChanged, (PropertyChangedEventHandler)System.Delegate.Remove(comparand, value), comparand); } while ((object)treeItemPropertyChanged != (object)comparand); } }

        private void TreeItemOnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            myTreeItemPropertyChanged?.Invoke(sender, eventArgs);
        }
        private void OnTreeChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            myTreeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Handlers on removed items are detached before new ones are attached, so a Replace both
        /// unhooks the old item and hooks the new one. A group item that also implements
        /// `INotifyPropertyChanged` receives both kinds of subscription.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems.OfType<INotifyPropertyChanged>())
                    oldItem.PropertyChanged -= TreeItemOnPropertyChanged;
                foreach (var oldItem in e.OldItems.OfType<TGroupItem>())
                {
                    // Detaching from the child tree stops its deeper changes from reaching this
                    // tree's listeners after the group leaves.
                    fetchChildrenCollection(oldItem).TreeChanged -= OnTreeChanged;
                    fetchChildrenCollection(oldItem).TreeItemPropertyChanged -= TreeItemOnPropertyChanged;
                }
            }

            if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems.OfType<INotifyPropertyChanged>())
                    newItem.PropertyChanged += TreeItemOnPropertyChanged;
                foreach (var newItem in e.NewItems.OfType<TGroupItem>())
                {
                    // Forwarding a child tree's `TreeChanged` keeps the child tree as sender. A
                    // listener on the root can then tell which level changed.
                    fetchChildrenCollection(newItem).TreeChanged += OnTreeChanged;
                    fetchChildrenCollection(newItem).TreeItemPropertyChanged += TreeItemOnPropertyChanged;
                }
            }

            // Raised before `base.OnCollectionChanged`, so `TreeChanged` subscribers see a change
            // before ordinary `CollectionChanged` subscribers.
            OnTreeChanged(this, e);

            base.OnCollectionChanged(e);
        }
    }
}
