/*
 * Exposes an array as a fixed-size, read-only list under both the generic and non-generic
 * collection interfaces. Every member is implemented explicitly, so it is reached only through an
 * interface reference. Reads, counts, searches and copies go straight to the wrapped array, and
 * every member that would add, insert, remove, clear or set an element throws
 * NotSupportedException.
 */
#nullable enable
using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ReadOnlyArrayWrapper<T> : IEnumerable, ICollection, IList, IEnumerable<T>, IReadOnlyCollection<T>, IReadOnlyList<T>, ICollection<T>, IList<T>
	{
		/// <summary>
		/// Kept by reference, not copied, so later writes to the caller's array show through the
		/// wrapper.
		/// </summary>
		private readonly T[] items;

		public ReadOnlyArrayWrapper(T[] items)
		{
			this.items = items;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return InstanceHolder4248.GetEnumerator(items);
		}

		int ICollection.Count => items.Length;

		bool ICollection.IsSynchronized => false;

		/// <summary>
		/// The wrapper itself serves as the lock object, and because IsSynchronized is false, any
		/// locking is left to the caller.
		/// </summary>
		object ICollection.SyncRoot => this;

		void ICollection.CopyTo(Array array, int index)
		{
			ArrayCopier.Copy(items, array, index);
		}

		object? IList.this[int index]
		{
		// An out-of-range index raises the array's own IndexOutOfRangeException rather than
		// ArgumentOutOfRangeException.
		get { return items[index]; }
		set { throw new NotSupportedException();}
		}

		bool IList.IsFixedSize => true;

		bool IList.IsReadOnly => true;

		int IList.Add(object? value)
		{
			throw new NotSupportedException();
		}

		void IList.Clear()
		{
			throw new NotSupportedException();
		}

		bool IList.Contains(object? value)
		{
			return SingletonHolder515.Contains(items, value);
		}

		int IList.IndexOf(object? value)
		{
			return ArrayIndexFinder.IndexOf(items, value);
		}

		void IList.Insert(int index, object? value)
		{
			throw new NotSupportedException();
		}

		void IList.Remove(object? value)
		{
			throw new NotSupportedException();
		}

		void IList.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return ((IEnumerable<T>)items).GetEnumerator();
		}

		int IReadOnlyCollection<T>.Count => items.Length;

		T IReadOnlyList<T>.this[int index] => items[index];

		int ICollection<T>.Count => items.Length;

		bool ICollection<T>.IsReadOnly => true;

		void ICollection<T>.Add(T item)
		{
			throw new NotSupportedException();
		}

		void ICollection<T>.Clear()
		{
			throw new NotSupportedException();
		}

		bool ICollection<T>.Contains(T item)
		{
			// Contains and CopyTo rely on the array's own ICollection<T> implementation, which
			// compares with default equality.
			return ((ICollection<T>)items).Contains(item);
		}

		void ICollection<T>.CopyTo(T[] array, int arrayIndex)
		{
			((ICollection<T>)items).CopyTo(array, arrayIndex);
		}

		bool ICollection<T>.Remove(T item)
		{
			throw new NotSupportedException();
		}

		T IList<T>.this[int index]
		{
		get { return items[index]; }
		set { throw new NotSupportedException();}
		}

		int IList<T>.IndexOf(T item)
		{
			return Array.IndexOf(items, item);
		}

		void IList<T>.Insert(int index, T item)
		{
			throw new NotSupportedException();
		}

		void IList<T>.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}
	}
}
