/*
 * Small helper types: an element collection that XAML can fill with child elements, and two
 * immutable two-value holders with value equality. ItemCollection exposes its backing list
 * directly, so callers add and remove through Items while enumeration reads that same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks Items as the XAML content property, so elements written directly inside the tag are added
/// to the Items list.
/// </summary>
[ContentProperty(nameof(ItemCollection<FrameworkElement>.Items))]
internal sealed class ElementCollection
    : ItemCollection<FrameworkElement>
{
}

internal class ItemCollection<T>
    : IEnumerable<T>
{
    readonly List<T> _items = new List<T>();

    public List<T> Items => _items;

    public IEnumerator<T> GetEnumerator()
        => _items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator()
        => GetEnumerator();
}

internal sealed class Pair<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 _item1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 _item2;

    public T0 First
    {
        get => _item1;
    }

    public T1 Second
    {
        get => _item2;
    }

    [DebuggerHidden]
    public Pair(T0 item1, T1 item2)
    {
        _item1 = item1;
        _item2 = item2;
    }

    /// <summary>
    /// Two instances are equal when both members are equal under the default comparers. An argument
    /// of another type becomes null through as and compares unequal.
    /// </summary>
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        var t = obj as Pair<T0, T1>;
        if ((object)this == t)
        {
            return true;
        }
        if (t is null)
        {
            return false;
        }
        if (!EqualityComparer<T0>.Default.Equals(_item1, t._item1))
        {
            return false;
        }
        return EqualityComparer<T1>.Default.Equals(_item2, t._item2);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        // Combines both member hashes with a multiply-and-add, so instances that are Equals yield
        // the same hash code, as dictionaries and sets require.
        return (unchecked(1006863203 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_item1)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_item2);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        return $"{{ Item1 = {_item1}, Item2 = {_item2} }}";
    }
}

/// <summary>
/// An immutable key-and-control pair, although ToString still labels the key Item1.
/// </summary>
internal sealed class KeyedControl<T0, T1>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 _item1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 _control;

    public T0 Key
    {
        get => _item1;
    }

    public T1 control
    {
        get => _control;
    }

    [DebuggerHidden]
    public KeyedControl(T0 item1, T1 control)
    {
        _item1 = item1;
        _control = control;
    }

    /// <summary>
    /// Uses the same rule as Pair: two instances are equal when both the key and the control match
    /// by default equality.
    /// </summary>
    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        var t = obj as KeyedControl<T0, T1>;
        if ((object)this == t)
        {
            return true;
        }
        if (t is null)
        {
            return false;
        }
        if (!EqualityComparer<T0>.Default.Equals(_item1, t._item1))
        {
            return false;
        }
        return EqualityComparer<T1>.Default.Equals(_control, t._control);
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        return (unchecked(-542042629 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_item1)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_control);
    }

    [DebuggerHidden]
    public override string ToString()
    {
        return $"{{ Item1 = {_item1}, control = {_control} }}";
    }
}
