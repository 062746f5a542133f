/*
 * Lets a ListView with a GridView be sorted by clicking its column headers. Setting IsSortable on
 * the ListView adds or removes a click handler for the header buttons. Each click reads the
 * column's sort key from its DisplayMemberBinding, or from the SortBindingMember attached property
 * if that is absent. If the ListView's default view is a ListCollectionView and the column has a
 * Comparer, the comparer's direction is flipped and used as CustomSort. Otherwise a single
 * SortDescription on the binding path is toggled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{

public class ListViewSortBehavior
{
    public static DependencyProperty ComparerProperty = DependencyProperty.RegisterAttached("Comparer", typeof(IGridViewColumnComparer), typeof(ListViewSortBehavior));

    [AttachedPropertyBrowsableForType(typeof(GridViewColumn))]
    public static IGridViewColumnComparer? GetComparer(DependencyObject obj)
    {
        return (IGridViewColumnComparer)obj.GetValue(ComparerProperty);
    }

    public static void SetComparer(DependencyObject obj, IGridViewColumnComparer value)
    {
        obj.SetValue(ComparerProperty, value);
    }

    public static DependencyProperty SortBindingMemberProperty = DependencyProperty.RegisterAttached("SortBindingMember", typeof(BindingBase), typeof(ListViewSortBehavior));

    [AttachedPropertyBrowsableForType(typeof(GridViewColumn))]
    public static BindingBase? GetSortBindingMember(DependencyObject obj)
    {
        return (BindingBase)obj.GetValue(SortBindingMemberProperty);
    }

    public static void SetSortBindingMember(DependencyObject obj, BindingBase value)
    {
        obj.SetValue(SortBindingMemberProperty, value);
    }

    /// <summary>
    /// Defaults to false. Each change runs OnRegisterSortableGrid, which ignores any object that is
    /// not a ListView.
    /// </summary>
    public static readonly DependencyProperty IsSortableProperty = DependencyProperty.RegisterAttached("IsSortable", typeof(bool), typeof(ListViewSortBehavior),
        new UIPropertyMetadata(false, OnRegisterSortableGrid));

    [AttachedPropertyBrowsableForType(typeof(ListView))]
    public static bool GetIsSortable(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsSortableProperty);
    }

    public static void SetIsSortable(DependencyObject obj, bool value)
    {
        obj.SetValue(IsSortableProperty, value);
    }

    private static void OnRegisterSortableGrid(DependencyObject obj, DependencyPropertyChangedEventArgs args)
    {
        if (obj is not ListView listView)
            return;

        if ((bool)args.NewValue)
        {
            listView.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClickedHandler));
        }
        else
        {
            // A new delegate to the same static method compares equal to the one added, so this
            // removes the handler registered above.
            listView.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeaderClickedHandler));
        }
    }

    private static void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
    {
        ListView? listView = sender as ListView;
        if (listView is null)
            return;

        if (e.OriginalSource is not GridViewColumnHeader headerClicked)
            return;

        // The Padding header fills the space to the right of the last column and has no column to
        // sort.
        if (headerClicked.Role is GridViewColumnHeaderRole.Padding)
            return;

        // Only the Path of a Binding is used. Any other BindingBase kind, a missing path, or an
        // exception thrown here leaves name empty, and the click is ignored.
        string? name = null;
        Binding? binding;
        try
        {
            binding = headerClicked.Column.DisplayMemberBinding as Binding;
            if (binding is null)
                binding = GetSortBindingMember(headerClicked.Column) as Binding;
            if (binding is not null)
                name = binding.Path.Path;
        }
        catch
        {
        }

        if (string.IsNullOrWhiteSpace(name))
            return;

        Stopwatch? sw = Stopwatch.StartNew();
        try
        {
            if (CollectionViewSource.GetDefaultView(listView.ItemsSource) is ListCollectionView view && GetComparer(headerClicked.Column) is { } comparer)
            {
                // The direction flips on each click: Ascending becomes Descending, and any other
                // value becomes Ascending.
                comparer.Direction = comparer.Direction is ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                view.CustomSort = comparer;
            }
            else
            {
                // Property names are matched with a case-sensitive string.Compare. No match yields
                // the default SortDescription, so the first click on a column sorts Ascending, the
                // next Descending, then Ascending again.
                SortDescription currentSortDescription = listView.Items.SortDescriptions.FirstOrDefault(sortDesc => string.Compare(sortDesc.PropertyName, name) is 0);
                SortDescription sortDesc = new(name, currentSortDescription == default || currentSortDescription.Direction is ListSortDirection.Descending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                // Clearing first means only the clicked column sorts, and moving to another column
                // starts it again at Ascending.
                listView.Items.SortDescriptions.Clear();
                listView.Items.SortDescriptions.Add(sortDesc);
                if (!listView.HasItems)
                    listView.Items.Refresh();
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            sw.Stop();
        }
    }
}
}
