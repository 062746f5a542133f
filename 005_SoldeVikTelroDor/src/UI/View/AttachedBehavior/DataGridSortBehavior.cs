/*
 * Takes over a DataGrid's column-header sorting once either bool attached property is set to true
 * on the grid, which subscribes HandleSorting to its Sorting event through a weak event manager.
 * On each sort request the handler works out the column's next direction. It then either hands the
 * column's attached comparer to the default ListCollectionView as its CustomSort, or clears that
 * and writes one SortDescription, plus a live-sorting property, for the column's SortMemberPath.
 * Finally it records the direction on the column and marks the event handled, so the grid does not
 * apply its own sort.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

/// <summary>
/// Provides several attached dependency properties which allow better
/// control of the sorting behavior of a <see cref="DataGrid"/>.
///
/// The <see cref="AllowResetSortDirection"/> property allows the user cycle sorting through
/// three states: none - ascending - descending, and back to none.<br/>
///
/// The <see cref="AllowCustomSort"/> property allows you to attach a custom <see cref="IGridViewColumnComparer"/> comparer
/// to a <see cref="DataGrid"/>, which allows your own sorting.
/// </summary>
public class DataGridSortBehavior
{
    #region _ DataGridSortBehavior Attached Dependency Properties _

    #region AllowResetSortDirection

    /// <summary>
    /// Read by GetNextSortDirection: when false, a descending column goes back to ascending instead
    /// of to unsorted. It shares its change callback with AllowCustomSortProperty.
    /// </summary>
    public static readonly DependencyProperty AllowResetSortDirectionProperty =
        DependencyProperty.RegisterAttached
    (
        "AllowResetSortDirection", typeof(bool), typeof(DataGridSortBehavior),
        new PropertyMetadata(false, OnBoolPropertyChanged)
    );

    [AttachedPropertyBrowsableForType(typeof(DataGrid))]
    public static bool GetAllowResetSortDirection(DependencyObject obj)
    {
        return (bool) obj.GetValue(AllowResetSortDirectionProperty);
    }

    public static void SetAllowResetSortDirection(DependencyObject obj, bool value)
    {
        obj.SetValue(AllowResetSortDirectionProperty, value);
    }

    #endregion AllowResetSortDirection

    #region CustomSorter

    /// <summary>
    /// Set on a DataGridColumn, not on the grid; it has no change callback and is only read in
    /// HandleSorting when that column's header requests a sort.
    /// </summary>
    public static readonly DependencyProperty CustomSorterProperty =
        DependencyProperty.RegisterAttached
        (
            "CustomSorter", typeof(IGridViewColumnComparer), typeof(DataGridSortBehavior)
        );

    [AttachedPropertyBrowsableForType(typeof(DataGridColumn))]
    public static IGridViewColumnComparer GetCustomSorter(DependencyObject obj)
    {
        return (IGridViewColumnComparer) obj.GetValue(CustomSorterProperty);
    }

    public static void SetCustomSorter(DependencyObject obj, IGridViewColumnComparer value)
    {
        obj.SetValue(CustomSorterProperty, value);
    }

    #endregion CustomSorter

    #region AllowCustomSort

    /// <summary>
    /// Takes effect only together with a CustomSorter on the sorted column; without one, the
    /// standard SortDescription path runs even when this is true.
    /// </summary>
    public static readonly DependencyProperty AllowCustomSortProperty =
        DependencyProperty.RegisterAttached
        (
            "AllowCustomSort", typeof(bool), typeof(DataGridSortBehavior),
            new PropertyMetadata(false, OnBoolPropertyChanged)
        );

    [AttachedPropertyBrowsableForType(typeof(DataGrid))]
    public static bool GetAllowCustomSort(DependencyObject obj)
    {
        return (bool) obj.GetValue(AllowCustomSortProperty);
    }

    public static void SetAllowCustomSort(DependencyObject obj, bool value)
    {
        obj.SetValue(AllowCustomSortProperty, value);
    }

    #endregion AllowCustomSort

    #endregion DataGridSortBehavior Attached Dependency Properties

    #region Attached Dependency Property Change Handlers

    /// <summary>
    /// Removing before adding keeps a single subscription when a property is set to true again, and
    /// the weak event manager keeps the static handler from holding the grid alive. Changes on
    /// anything other than a DataGrid are ignored.
    /// </summary>
    private static void OnBoolPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid { } dataGrid)
        {
            return;
        }

        WeakEventManager<DataGrid, DataGridSortingEventArgs>.RemoveHandler(dataGrid, nameof(DataGrid.Sorting), HandleSorting);

        if ((bool) e.NewValue)
        {
            WeakEventManager<DataGrid, DataGridSortingEventArgs>.AddHandler(dataGrid, nameof(DataGrid.Sorting), HandleSorting);
        }
    }

    #endregion Attached Dependency Property Change Handlers

    #region Support Methods

    private static void HandleSorting(object sender, DataGridSortingEventArgs e)
    {
        if (sender is not DataGrid { } dataGrid)
        {
            return;
        }
        Stopwatch time = Stopwatch.StartNew();
        try
        {
            // calculate action required by requested column to be sorted on
            ListSortDirection? newSortDirection = GetNextSortDirection(dataGrid, e.Column.SortDirection);

            IGridViewColumnComparer comparer = GetCustomSorter(e.Column);
            ListCollectionView dataView = CollectionViewSource.GetDefaultView(dataGrid.ItemsSource) as ListCollectionView;

            // The custom path needs both the grid switch and a comparer on this column. Otherwise
            // the standard path runs when the items can sort, and if neither holds, only the
            // column's direction changes.
            if (GetAllowCustomSort(dataGrid) && comparer != null)
            {
                // reset standard sorting
                if (dataGrid.Items.IsLiveSorting == true)
                {
                    dataGrid.Items.LiveSortingProperties.Clear();
                }
                dataGrid.Items.SortDescriptions.Clear();

                // Set new sorting
                comparer.Direction = newSortDirection;
                dataView.CustomSort = newSortDirection != null ? comparer : null;

                if (dataView.NeedsRefresh)
                {
                    dataView.Refresh();
                }
            }
            else if (dataGrid.Items.CanSort)
            {
                // reset custom sorting
                if (dataView != null)
                {
                    dataView.CustomSort = null;
                }

                if (dataGrid.Items.IsLiveSorting == true)
                {
                    dataGrid.Items.LiveSortingProperties.Clear();
                    if (newSortDirection != null)
                    {
                        // Live sorting uses the same SortMemberPath as the sort description, so
                        // re-sorting on item changes follows the chosen column.
                        dataGrid.Items.LiveSortingProperties.Add(e.Column.SortMemberPath);
                    }
                }

                dataGrid.Items.SortDescriptions.Clear();

                // add sort description to dataview
                if (newSortDirection != null)
                {
                    // The cast holds because of the null check above; for example, a second click
                    // on an unsorted column yields Descending here.
                    var direction = new SortDescription(e.Column.SortMemberPath, (ListSortDirection) newSortDirection);
                    dataGrid.Items.SortDescriptions.Add(direction);
                }

                if (dataGrid.Items.NeedsRefresh)
                {
                    dataGrid.Items.Refresh();
                }
            }

            // Writing the direction back updates the header's sort glyph and feeds the next call
            // to GetNextSortDirection.
            e.Column.SortDirection = newSortDirection;
        }
        catch (Exception)
        {
        }
        finally
        {
            time.Stop();
        }

        // cancel built-in sorting mechanism
        e.Handled = true;
    }

    /// <summary>
    /// Cycles null to Ascending to Descending. From Descending it returns null only when
    /// AllowResetSortDirection is set on the grid, otherwise Ascending, so without that switch the
    /// column toggles between the two directions.
    /// </summary>
    private static ListSortDirection? GetNextSortDirection(DataGrid dataGrid, ListSortDirection? currentSortDirection)
    {
        if (currentSortDirection == null)
        {
            return ListSortDirection.Ascending;
        }

        ListSortDirection? next = currentSortDirection;
        if (next == ListSortDirection.Ascending)
        {
            return ListSortDirection.Descending;
        }

        if (!GetAllowResetSortDirection(dataGrid))
        {
            return ListSortDirection.Ascending;
        }
        return null;
    }

    #endregion Support Methods
}
