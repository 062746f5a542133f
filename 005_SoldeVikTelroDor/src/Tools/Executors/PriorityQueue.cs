/*
 * Keeps items in a binary min-heap stored in a list, where index i has children at 2i+1 and 2i+2,
 * so the smallest item under the comparer sits at index 0. Enqueue appends and sifts up, Peek
 * reads the root, and IsConsistent re-checks that no parent compares greater than its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Executors
{
    public sealed class PriorityQueue<T>
    {
        readonly IComparer<T> _comparer;
        public PriorityQueue() : this(Comparer<T>.Default) { }

        readonly List<T> _queue = new List<T>();

        /// <summary>
        /// A null comparer is rejected here, so every later comparison can rely on it.
        /// </summary>
        public PriorityQueue(IComparer<T> comparer)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException(nameof(comparer));
            }
            _comparer = comparer;
        }

        public void Enqueue(T item)
        {
            T child = default(T);
            _queue.Add(item);
            // Sifting up: adding 3 to [5] puts it at index 1, whose parent is (1-1)/2 = 0, and
            // since 3 < 5 they swap to [3, 5]; a tie ends the loop, leaving the new item below an
            // equal parent.
            for (int childIndex = _queue.Count - 1; childIndex > 0; childIndex = (childIndex - 1) / 2)
            {
                child = _queue[childIndex];
                if (_comparer.Compare(_queue[childIndex], _queue[(childIndex - 1) / 2]) >= 0)
                {
                    break;
                }
                _queue[childIndex] = _queue[(childIndex - 1) / 2];
                _queue[(childIndex - 1) / 2] = child;
            }
        }

        public T Peek()
        {
            // An empty queue throws from the list indexer, so callers check IsEmpty first.
            return _queue[0];
        }

        public int Count() { return _queue.Count; }
        public bool IsEmpty { get { return Count() == 0; } }

        public override string ToString()
        {
            // Items appear in heap array order, not sorted order.
            return string.Join(", ", _queue.Select(x => x.ToString()).ToArray());
        }

        public bool IsConsistent()
        {
            if (IsEmpty) return true;
            int lastIndex = _queue.Count - 1;
            for (int parentIndex = 0; parentIndex < _queue.Count; parentIndex++)
            {
                int leftIndex = 2 * parentIndex + 1;
                int rightIndex = 2 * parentIndex + 2;
                if (leftIndex <= lastIndex && _comparer.Compare(_queue[parentIndex], _queue[leftIndex]) > 0 || rightIndex <= lastIndex && _comparer.Compare(_queue[parentIndex], _queue[rightIndex]) > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
