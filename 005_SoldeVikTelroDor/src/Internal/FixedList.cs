/*
 * Wraps a fixed-length array with value equality: two lists are equal when they have the same
 * length and equal elements at each position. The hash is computed by ComputeHash and only
 * returned by GetHashCode. Indexer writes don't refresh it, so call ComputeHash after the last
 * write and before using the list as a key.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections;

internal sealed class FixedList<T> : IEquatable<FixedList<T>>, IEnumerable
{
    public FixedList(int size)
    {
        if (size < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(size));
        }

        this.items = new T[size];
    }

    public T this[int index]
    {
        get => this.items[index];
        set => this.items[index] = value;
    }

    public void ComputeHash()
    {
        // Seeds with the length; null elements are skipped but still flip the parity.
        this.hash = this.items.Length.GetHashCode();
        bool alternate = default;

        T[] array = this.items;
        T element = default;

        for (int i = 0; i < array.Length; i++)
        {
            element = array[i];
            if (element is not null)
            {
                if (alternate)
                {
                    this.hash ^= ~element.GetHashCode();
                }
                else
                {
                    this.hash ^= this.hash ^ element.GetHashCode();
                }
            }

            alternate = !alternate;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => this.items.GetEnumerator();

    public override bool Equals(object obj) => this.Equals(obj as FixedList<T>);

    public bool Equals(FixedList<T> other)
    {
        if (other is null) return false;
        if (this == other) return true;

        var size = this.items.Length;
        if (size != other.items.Length) return false;

        for (int i = 0; i < size; i++)
        {
            // Static Equals counts two nulls as equal.
            if (!Equals(this.items[i], other.items[i])) return false;
        }

        return true;
    }

    public override int GetHashCode() => this.hash;

    readonly T[] items;
    int hash;
}
