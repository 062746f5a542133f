using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// 	List that holds its items by weak reference.
    /// 	Allows an item to be collected even when it is still in the list.
    /// </summary>
    internal sealed class WeakReferenceList<T> : IList<T> where T : class
    {
        List<WeakReference<T>> references = new List<WeakReference<T>>();

        private void Purge()
        {
            //remove null & not alive references:
            this.references = this.references.Where(a => { if (!a.TryGetTarget(out T t)) return false; return t != null; }).ToList();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this.references.Select(a => { if (!a.TryGetTarget(out T t)) return null; return t; }).ToList().Where(a => a != null).GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }


        /// <summary>
        /// Adds a WeakReference to the specified T listener.
        /// </summary>
        /// <param name="listener">The listener.</param>
        public void Add(T listener)
        {
            this.references.Add(new WeakReference<T>(listener));
            this.Purge();
        }

        public void Clear()
        {
            this.references.Clear();
        }

        public bool Contains(T item)
        {
            return this.references.Any(a => { if (!a.TryGetTarget(out T t)) return false; return t == item; });
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.references.Select(a => { if (!a.TryGetTarget(out T t)) return null; return t; }).Where(a => a != null).ToList().CopyTo(array, arrayIndex);
            this.Purge();
        }

        public int Count
        {
            get { return this.references.Count; }
        }

        public bool IsReadOnly
        {
            get { return ((IList<WeakReference<T>>)this.references).IsReadOnly; }
        }

        public bool Remove(T item)
        {
            var reference = this.references.FirstOrDefault(a => { if (!a.TryGetTarget(out T t)) return false; return t == item; });
            this.Purge();
            return reference != null && this.references.Remove(reference);
        }

        public int IndexOf(T item)
        {
            for (var i = 0; i < this.references.Count; i++)
            {
                if (this.references[i].TryGetTarget(out T t))
                {
                    if (t == item)
                        return i;
                }
            }
            return -1;
        }

        public void Insert(int index, T item)
        {
            this.references.Insert(index, new WeakReference<T>(item));
            this.Purge();
        }

        public void RemoveAt(int index)
        {
            this.references.RemoveAt(index);
            this.Purge();
        }

        public T this[int index]
        {
            get {
                if (index < 0) return null;
                if (index >= this.references.Count) return null;
                if (!this.references[index].TryGetTarget(out T t))
                    return null;
                return t;
            }
            set
            {
                if (index >= 0 && index <= this.references.Count) //note can be the next index value meaning adding.
                {
                    if (index < this.references.Count)
                    {
                        this.references.RemoveAt(index);
                        this.references.Insert(index, new WeakReference<T>(value));
                    }
                    else
                        this.Add(value);
                }
                this.Purge();
            }
        }
    }

}
