/*
 * Keeps a node's children in a linked list and raises CollectionChanged after every add, remove or
 * clear. An item is added at the front or back, or directly before or after an existing child.
 * Children that implement ICanBeSiblingOnTreeview have their linked-list node stored on them when
 * they are added relative to an origin. Later inserts next to such a child can then skip a search.
 * Enumeration yields only the elements that are TChild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace SoldeVik.Common.Tree
{
    /// <summary>
    /// A list of tree items that only allows adding children
    /// </summary>
    public class ChildrenList<TChild> : INotifyCollectionChanged, IEnumerable<TChild> where TChild : class, ICanBeParentOnTreeview
    {
        /// <summary>
        /// Elements are typed as ICanBeParentOnTreeview, a broader type than TChild, which is why
        /// GetEnumerator filters with OfType.
        /// </summary>
        private readonly LinkedList<ICanBeParentOnTreeview> _children = new LinkedList<ICanBeParentOnTreeview>();


        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// With no origin, addAfter true appends and false prepends. That path returns before the
        /// new node is recorded on the item.
        /// </summary>
        private void _AddInternal(TChild item, bool addAfter, TChild originNode = null)
        {
            if (originNode == null)
            {
                if (addAfter)
                    _children.AddLast(item);
                else
                    _children.AddFirst(item);
                return;
            }

            ICanBeSiblingOnTreeview siblingOrOrigin = originNode as ICanBeSiblingOnTreeview;

            // Uses the origin's stored node when it is still in this list, otherwise Find searches
            // from the head; if the origin is not in the list Find returns null and AddBefore or
            // AddAfter throws ArgumentNullException.
            var origen = siblingOrOrigin != null && siblingOrOrigin.LLNode?.List == _children ? siblingOrOrigin.LLNode : null;
            LinkedListNode<ICanBeParentOnTreeview> node;
            if (!addAfter)
                node = _children.AddBefore(origen ?? _children.Find(originNode), item);
            else
                node = _children.AddAfter(origen ?? _children.Find(originNode), item);

            if (item is ICanBeSiblingOnTreeview)
            {
                (item as ICanBeSiblingOnTreeview).LLNode = node;
            }
        }
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

        #region IEnumeratorImplementation
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public IEnumerator<TChild> GetEnumerator()
        {
            return _children.OfType<TChild>().GetEnumerator();
        }

        #endregion


        public void Add(TChild item, bool addAfter = true, TChild originNode = null)
        {
            _AddInternal(item, addAfter, originNode);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>
        /// Adds multiple items to the list. IMPORTANT! If adding multiple items as children (addAfter == true) please reverse the supplied list prior to calling the method
        /// </summary>
        public void Add(IEnumerable<TChild> items, bool addAfter = true, TChild originNode = null)
        {
            // Every item is inserted against the same origin. With an origin O and addAfter true,
            // items A, B give O, B, A. With no origin and addAfter false, each item is prepended,
            // so the same items end up as B, A.
            List<TChild> addedItems = new List<TChild>();
            foreach (var item in items)
            {
                _AddInternal(item, addAfter, originNode);
                addedItems.Add(item);
            }

            // One notification carries every item added, raised only after all of them are
            // inserted.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedItems));
        }

        public void Clear()
        {
            _children.Clear();

            // Reset is raised because a cleared list has no item list to report.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(TChild item)
        {
            return _children.Contains(item);
        }

        public bool Remove(TChild item)
        {
            var parentToRemoveElse = item as ICanBeSiblingOnTreeview;

            // The Remove notification is raised only when the item was found and removed.
            bool removed = parentToRemoveElse != null ? _children.Remove(parentToRemoveElse) : _children.Remove(item);
            if (removed)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return removed;
        }

        public int Count
        {
            get { return _children.Count; }
        }

        public bool IsReadOnly => false;
    }
}
