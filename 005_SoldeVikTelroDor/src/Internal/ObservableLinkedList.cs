/*
 * Keeps items in a LinkedList<IParentLink> and raises CollectionChanged after each add, range add,
 * clear or successful remove. Every insertion goes through AddItem, which puts the item at one end
 * when no anchor is given, or before or after the anchor. If the anchor implements ILinkedNode and
 * its stored Node belongs to this list, that node is used directly instead of a linear Find. A new
 * item that implements ILinkedNode gets the created node stored in its Node. Enumeration yields
 * only the elements that are of type T.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ObservableLinkedList<T> : ILinkedCollection<T>, INotifyCollectionChanged, IEnumerable<T> where T : class, IParentLink
    {
        #region Fields

        private readonly LinkedList<IParentLink> items = new LinkedList<IParentLink>();

        #endregion

        #region Events

        public event NotifyCollectionChangedEventHandler? CollectionChanged;

        #endregion

        #region Methods

        private void AddItem(T item, bool insertAfterCurrent, T? current)
        {
            // With no anchor, insertAfterCurrent chooses between appending at the end and
            // prepending at the front, and Node is not assigned.
            if (current is null)
            {
                if (insertAfterCurrent)
                {
                    this.items.AddLast(item);
                }
                else
                {
                    this.items.AddFirst(item);
                }
                return;
            }

            ILinkedNode? query = current as ILinkedNode;
            // The List check makes sure a Node stored from another list is not used here.
            LinkedListNode<IParentLink>? node = query != null && query.Node?.List == this.items ? query.Node : null;

            ILinkedNode? entity = item as ILinkedNode;

            LinkedListNode<IParentLink> x;

            if (insertAfterCurrent == true)
            {
                // Find is a linear search and returns null when the anchor is absent, and then
                // AddAfter throws ArgumentNullException.
                x = this.items.AddAfter(node ?? this.items.Find(current), item);
            }
            else
            {
                x = this.items.AddBefore(node ?? this.items.Find(current), item);
            }

            LinkedListNode<IParentLink> next = x;
            if (entity is not null)
            {
                // Storing the node lets later inserts that use this item as the anchor skip the
                // Find.
                entity.Node = next;
            }
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            this.CollectionChanged?.Invoke(this, e);
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.OfType<T>().GetEnumerator();
        }

        public void Add(T item, bool insertAfterCurrent = true, T? current = null)
        {
            this.AddItem(item, insertAfterCurrent, current);
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        public void AddRange(IEnumerable<T> items, bool insertAfterCurrent = true, T? current = null)
        {
            List<T> addedNodes = new List<T>();
            foreach (T item in items)
            {
                this.AddItem(item, insertAfterCurrent, current);
                // After an anchor, each added item becomes the next anchor, so anchor A with [x,
                // y] gives A, x, y, and inserting before A also gives x, y, A. With no anchor and
                // insertAfterCurrent false, each item is put at the front, so [x, y] ends up as y,
                // x.
                if (insertAfterCurrent && current is not null)
                {
                    current = item;
                }
                addedNodes.Add(item);
            }
            // One Add event carries every added item, and it is raised even when the input was
            // empty.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedNodes));
        }

        public void Clear()
        {
            this.items.Clear();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T a)
        {
            return this.items.Contains(a);
        }

        public bool Remove(T item)
        {
            ILinkedNode? entity = item as ILinkedNode;
            // Only the first matching element is removed, and the event is raised only when
            // something was removed.
            bool result = entity is not null ? this.items.Remove(entity) : this.items.Remove(item);
            if (result)
            {
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            }
            return result;
        }

        public int Count => this.items.Count;

        public bool IsReadOnly => false;

        #endregion
    }
}
