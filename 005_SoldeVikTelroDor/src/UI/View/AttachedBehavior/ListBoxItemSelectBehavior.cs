/*
 * Selects the ListBoxItem that holds the clicked element on PreviewMouseDown, which tunnels, so
 * this runs before the inner element handles the press. In lists that allow multiple selection, it
 * also clears every other realized item, so the click leaves one item selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
public sealed class ListBoxItemSelectBehavior : BaseElementBehavior<FrameworkElement>
{
    /// <summary>
    /// Sets how many ListBoxItem ancestors to climb: 1 picks the nearest item and 2 picks the item
    /// of an enclosing list. At 0 or below the loop is skipped, so only a sender that is itself a
    /// ListBoxItem gets selected.
    /// </summary>
    public int ItemLevel { get; set; } = 1;
    public bool OnlyLeftButton { get; set; }

    protected override void OnCustomAttach()
    {
        AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
    }

    protected override void OnCustomDetach()
    {
        AssociatedObject.PreviewMouseDown -= OnPreviewMouseDown;
    }

    private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (OnlyLeftButton)
        {
            if (e.ChangedButton is not MouseButton.Left)
                return;
        }

        DependencyObject? obj = sender as DependencyObject;
        int k = 0;
        while (obj is not null && k < ItemLevel)
        {
            obj = obj.TryFindParent<ListBoxItem>();
            k++;
        }

        if (obj is not ListBoxItem { } listBoxItem)
        {
            return;
        }
        listBoxItem.IsSelected = true;

        if (listBoxItem.TryFindParent<ListBox>() is not { } listBox)
        {
            return;
        }

        // Single mode needs no clean-up, because the ListBox itself keeps only one item selected.
        if (listBox.SelectionMode is SelectionMode.Single)
        {
            return;
        }

        if (listBox.ItemContainerGenerator is not { } itemContainerGenerator)
        {
            return;
        }

        ReadOnlyCollection<object>? items = itemContainerGenerator.Items;
        if (items is null)
        {
            return;
        }

        int i = 0;
        int itemsCount = items.Count;
        while (i < itemsCount)
        {
            if (itemContainerGenerator.ContainerFromIndex(i) is ListBoxItem { } otherListBoxItem)
            {
                if (!Equals(otherListBoxItem, listBoxItem))
                {
                    otherListBoxItem.IsSelected = false;
                }
            }
            i++;
        }
    }
}
}
