using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Binary heap (keeps the top value by its comparer at the root, use it when you need to repeatedly remove the smallest value)
    /// </summary>
    internal sealed class BinaryHeap<T>
    {
        private readonly System.Collections.Generic.IComparer<T> comparer;
        public BinaryHeap() : this((System.Collections.Generic.IComparer<T>)System.Collections.Generic.Comparer<T>.Default)
        {
        }

        private readonly System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();

        /// <summary>
        /// Delegate to the heap sort comparer (create a custom heap sort comparer to do complex comparisons)
        /// </summary>
        /// <param name="comparer">Comparer that orders the elements.</param>
        public BinaryHeap(System.Collections.Generic.IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 62678));
            }
            this.comparer = comparer;
        }

        /// <summary>
        /// Add an element
        /// </summary>
        /// <param name="item">Element to add.</param>
        public void Push(T item)
        {
            items.Add(item);
            int index = items.Count - 1;
            while (index > 0)
            {
                int parent = (index - 1) / 2;
                if (comparer.Compare(items[index], items[parent]) < 0)
                {
                    T swap = items[parent];
                    items[parent] = items[index];
                    items[index] = swap;
                    index = parent;
                }
                else { break; }
            }
        }

        /// <summary>
        /// Remove the top (min or max) element
        /// </summary>
        /// <returns>The removed top element.</returns>
        public T Pop()
        {
            int last = items.Count - 1;
            T top = items[0];
            items[0] = items[last];
            items.RemoveAt(last);

            last--;
            int parent = 0;
            while (true)
            {
                int child = parent * 2 + 1;
                if (child > last)
                { break; }
                else
                {
                    int right = child + 1;
                    if (right <= last && comparer.Compare(items[right], items[child]) < 0)
                    { child = right; }
                    if (comparer.Compare(items[parent], items[child]) > 0)
                    {
                        T swap = items[child];
                        items[child] = items[parent];
                        items[parent] = swap;
                        parent = child;
                    }
                    else { break; }
                }
            }
            return top;
        }

        /// <summary>
        /// Peek at the min or max value
        /// </summary>
        /// <returns>The top element.</returns>
        public T Peek()
        {
            return items[0];
        }

        /// <summary>
        /// Get the count of elements
        /// </summary>
        /// <returns>Number of elements.</returns>
        public int Count()
        {
            return items.Count;
        }

        /// <summary>
        /// Check if list has no elements
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return items.Count == 0;
            }
        }

        /// <summary>
        /// Dump objects to a delimited string
        /// </summary>
        /// <returns>The elements joined into one string.</returns>
        public override string ToString()
        {
            return Slot087.Join(StringResourceDecoder.Decrypt("", 63274), items.Select((T item) => { return item.ToString(); }).ToArray<string>());
        }

        /// <summary>
        /// Check the heap ordering property
        /// </summary>
        /// <returns>true, if every parent is ordered before its children; false, otherwise.</returns>
        public bool IsValidHeap()
        {
            if (IsEmpty) { return true; }
            int last = items.Count - 1;
            for (int parent = 0; parent < items.Count; parent++)
            {
                int left = 2 * parent + 1;
                if (left <= last && comparer.Compare(items[parent], items[left]) > 0) { return false; }
                int right = 2 * parent + 2;
                if (right <= last && comparer.Compare(items[parent], items[right]) > 0) { return false; }
            }
            return true;
        }
    }
}
