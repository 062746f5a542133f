/*
 * Wraps an array as a fixed-size, read-only list that meets both the generic and non-generic list
 * interfaces. Reads forward to the array, and every mutating member throws NotSupportedException.
 * All members are explicit interface implementations, so they can be reached only through an
 * interface-typed reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ReadOnlyArray<T>
    : IReadOnlyList<T>, IList<T>, IList
{
    private readonly T[] _arr;

    /// <summary>
    /// Stores the caller's array reference without copying, so later writes to that array show
    /// through this wrapper.
    /// </summary>
    public ReadOnlyArray(T[] arr) => _arr = arr;

    IEnumerator IEnumerable.GetEnumerator()
        => ((IList)_arr).GetEnumerator();

    int ICollection.Count
        => _arr.Length;

    bool ICollection.IsSynchronized
        => false;

    object ICollection.SyncRoot
        => this;

    void ICollection.CopyTo(Array array, int index)
        => _arr.CopyTo(array, index);

    /// <summary>
    /// Reads are bounds-checked by the array and throw IndexOutOfRangeException for a bad index.
    /// The setter always throws.
    /// </summary>
    object IList.this[int index]
    {
        get
        {
            return _arr[index];
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    bool IList.IsFixedSize
        => true;

    bool IList.IsReadOnly
        => true;

    int IList.Add(object value)
        => throw new NotSupportedException();

    void IList.Clear()
        => throw new NotSupportedException();

    /// <summary>
    /// Uses the non-generic Array.IndexOf, which compares boxed values with Equals, so a value of
    /// the wrong type is simply not found.
    /// </summary>
    bool IList.Contains(object value)
        => Array.IndexOf((Array)_arr, value) >= 0;

    int IList.IndexOf(object value)
        => Array.IndexOf((Array)_arr, value);

    void IList.Insert(int index, object value)
        => throw new NotSupportedException();

    void IList.Remove(object value)
        => throw new NotSupportedException();

    void IList.RemoveAt(int index)
        => throw new NotSupportedException();

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
        => ((IEnumerable<T>)_arr).GetEnumerator();

    int IReadOnlyCollection<T>.Count
        => _arr.Length;

    T IReadOnlyList<T>.this[int index]
        => _arr[index];

    int ICollection<T>.Count
        => _arr.Length;

    bool ICollection<T>.IsReadOnly
        => true;

    void ICollection<T>.Add(T item)
        => throw new NotSupportedException();

    void ICollection<T>.Clear()
        => throw new NotSupportedException();

    /// <summary>
    /// Contains, CopyTo and IndexOf delegate to the array's own ICollection&lt;T&gt; and
    /// IList&lt;T&gt; implementations.
    /// </summary>
    bool ICollection<T>.Contains(T item)
        => ((ICollection<T>)_arr).Contains(item);

    void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        => ((ICollection<T>)_arr).CopyTo(array, arrayIndex);

    bool ICollection<T>.Remove(T item)
        => throw new NotSupportedException();

    T IList<T>.this[int index]
    {
        get
        {
            return _arr[index];
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    int IList<T>.IndexOf(T item)
        => ((IList<T>)_arr).IndexOf(item);

    void IList<T>.Insert(int index, T item)
        => throw new NotSupportedException();

    void IList<T>.RemoveAt(int index)
        => throw new NotSupportedException();
}
