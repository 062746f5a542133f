using System;
using System.Collections;
using System.ComponentModel;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

/// <summary>
/// An <see cref="IComparer"/> implementation designed to facilitate 
/// sorting by <see cref="System.Windows.Controls.GridViewColumn"/> headers
/// </summary>
public abstract class GridViewColumnComparer : IGridViewColumnComparer, IComparer
{
    private ListSortDirection? _direction;

    /// <summary>
    /// Create a <see cref="GridViewColumnComparer"/> with no <see cref="Direction"/> set
    /// </summary>
    protected GridViewColumnComparer()
    {
    }

    /// <summary>
    /// Gets or Sets which direction the current Comparer is sorting
    /// </summary>
    public ListSortDirection? Direction
    {
        get => _direction;
        set
        {
            if (value != null && !Enum.IsDefined(typeof(ListSortDirection), value.Value))
                throw new InvalidEnumArgumentException("value", (int) value.Value, typeof(ListSortDirection));

            _direction = value;
        }
    }

    /// <summary>
    /// Compares two values and returns an indication of their relative sort order
    /// </summary>
    /// <returns>
    /// Less than zero: <paramref name="x"/> precedes <paramref name="y"/> in the sort order.<br/>
    /// Zero: <paramref name="x"/> and <paramref name="y"/> occur in the same position in the sort order.<br/>
    /// Greater than zero: <paramref name="x"/> follows <paramref name="y"/> in the sort order.
    /// 
    /// </returns>
    /// <param name="x">The first object to compare.</param><param name="y">The second object to compare.</param>
    /// <exception cref="T:System.ArgumentException">Neither <paramref name="x"/> nor <paramref name="y"/> implements the <see cref="T:System.IComparable"/> interface.  - or -  <paramref name="x"/> and <paramref name="y"/> are of different types and neither one can handle comparisons with the other.</exception>
    public abstract int Compare(object? x, object? y);
}
