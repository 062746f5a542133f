/*
 * Wraps an array in a fixed-size, read-only list. Each interface member is implemented explicitly,
 * so it is reached only through the interfaces. Reads, searches and copies go to the wrapped
 * array, and each member that would add, remove or replace an item throws NotSupportedException.
 * The array is held by reference, so later writes to it show through the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ReadOnlyArrayView<T> : ICollection, IList, IEnumerable<T>, IReadOnlyCollection<T>, IReadOnlyList<T>, ICollection<T>, IList<T>
{
    /// <summary>
    /// The constructor keeps the caller's array without copying it.
    /// </summary>
    private readonly T[] _items;

    public ReadOnlyArrayView(T[] items) => _items = items;

    IEnumerator IEnumerable.GetEnumerator()
    {
        return _items.GetEnumerator();
    }

    int ICollection.Count => _items.Length;

    bool ICollection.IsSynchronized => false;

    /// <summary>
    /// The view itself serves as the lock object.
    /// </summary>
    object ICollection.SyncRoot => this;

    void ICollection.CopyTo(Array array, int index)
    {
        _items.CopyTo(array, index);
    }

    object IList.this[int index]
    {
        get => _items[index];
        // Index reads work, but writes throw, matching IsReadOnly and IsFixedSize.
        set => throw new NotSupportedException();
    }

    bool IList.IsFixedSize => true;

    bool IList.IsReadOnly => true;

    int IList.Add(object value) => throw new NotSupportedException();

    void IList.Clear() => throw new NotSupportedException();

    bool IList.Contains(object value) => ((IList)_items).Contains(value);

    /// <summary>
    /// Array.IndexOf returns -1 when the value is absent.
    /// </summary>
    int IList.IndexOf(object value) => Array.IndexOf((Array)_items, value);

    void IList.Insert(int index, object value) => throw new NotSupportedException();

    void IList.Remove(object value) => throw new NotSupportedException();

    void IList.RemoveAt(int index) => throw new NotSupportedException();

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return ((IEnumerable<T>)_items).GetEnumerator();
    }

    int IReadOnlyCollection<T>.Count => _items.Length;

    T IReadOnlyList<T>.this[int index] => _items[index];

    int ICollection<T>.Count => _items.Length;

    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T item) => throw new NotSupportedException();

    void ICollection<T>.Clear() => throw new NotSupportedException();

    bool ICollection<T>.Contains(T item)
    {
        return ((ICollection<T>)_items).Contains(item);
    }

    /// <summary>
    /// Copying uses the array's own bounds checks, so a short target throws.
    /// </summary>
    void ICollection<T>.CopyTo(T[] array, int arrayIndex)
    {
        ((ICollection<T>)_items).CopyTo(array, arrayIndex);
    }

    bool ICollection<T>.Remove(T item) => throw new NotSupportedException();

    T IList<T>.this[int index]
    {
        get => _items[index];
        set => throw new NotSupportedException();
    }

    int IList<T>.IndexOf(T item)
    {
        return ((IList<T>)_items).IndexOf(item);
    }

    void IList<T>.Insert(int index, T item) => throw new NotSupportedException();

    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
}
