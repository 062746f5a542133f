/*
 * Presents a list of items held only through weak references, so the list never keeps them alive.
 * Reads and enumeration skip items that have been collected. Most changes call Cleanup, which
 * drops dead references and so shifts the positions of later items. Indices always refer to the
 * internal list of references, dead ones included until the next cleanup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.Common
{
    public class WeakList<T> : IList<T> where T : class
    {
        private List<System.WeakReference<T>> _weakReferences = new List<System.WeakReference<T>>();

        /// <summary>
        /// Rebuilds the reference list with only live targets and replaces the field with the new
        /// list. For example, with references [A, dead, C], the list becomes [A, C] and C moves
        /// from index 2 to 1.
        /// </summary>
        private void Cleanup()
        {
            _weakReferences = _weakReferences.Where(i =>
            {
                bool found = i.TryGetTarget(out T t);
                return found && t != null;
            }).ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Targets are copied into a separate list first, so enumeration is over fixed strong
            // references; collected targets become null and are filtered out.
            var items = _weakReferences.Select(i =>
            {
                bool found = i.TryGetTarget(out T t);
                if (!found) return default(T);
                return t;
            }).ToList();

            return items.Where(t => t != null).GetEnumerator(); ;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item)
        {
            _weakReferences.Add(new System.WeakReference<T>(item));
            Cleanup();
        }

        public void Clear()
        {
            _weakReferences.Clear();
        }

        public bool Contains(T item)
        {
            return _weakReferences.Any(i =>
            {
                return i.TryGetTarget(out T t) && t == item;
            });
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            var items = _weakReferences.Select(i =>
            {
                bool found = i.TryGetTarget(out T t);
                if (!found) return default(T);
                return t;
            }).Where(t => t != null).ToList();

            items.CopyTo(array, arrayIndex);
            Cleanup();
        }

        public bool Remove(T item)
        {
            var aux = _weakReferences.FirstOrDefault(i =>
            {
                return i.TryGetTarget(out T t) && t == item;
            });

            // Returns false without cleaning up when no live reference points to the item.
            if (aux == null) return false;

            Cleanup();
            return _weakReferences.Remove(aux);
        }

        public int Count
        {
            get
            {
                // Counts references, not live items, so after a collection and before the next
                // Cleanup this can exceed the number of items enumerated.
                return _weakReferences.Count;
            }
        }

        public bool IsReadOnly => ((IList<System.WeakReference<T>>)_weakReferences).IsReadOnly;

        /// <summary>
        /// Returns a position in the reference list, which is the same indexing the indexer uses.
        /// </summary>
        public int IndexOf(T item)
        {
            for (int i = 0; i < _weakReferences.Count; i++)
                if (_weakReferences[i].TryGetTarget(out T t) && t == item)
                    return i;

            return -1;
        }

        public void Insert(int index, T item)
        {
            _weakReferences.Insert(index, new System.WeakReference<T>(item));
            Cleanup();
        }

        public void RemoveAt(int index)
        {
            _weakReferences.RemoveAt(index);
            Cleanup();
        }


        public T this[int index]
        {
            get
            {
                // An out-of-range index or a collected target yields null instead of throwing.
                if (index < 0 || index >= _weakReferences.Count)
                    return default(T);

                if (!_weakReferences[index].TryGetTarget(out T value))
                    return default(T);

                return value;
            }
            set
            {
                // An index within range replaces the item through RemoveAt and Insert, and an
                // index equal to Count appends. Any other index adds nothing. For example, with a
                // Count of 3, setting [3] appends and setting [5] only runs Cleanup.
                if (index >= 0 && index < _weakReferences.Count)
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
                else if (index == _weakReferences.Count)
                {
                    Add(value);
                }

                Cleanup();
            }
        }
    }
}
