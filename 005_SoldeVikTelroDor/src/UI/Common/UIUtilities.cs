using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.Common;

/// <summary>
/// Helpers for searching the visual tree
/// </summary>
public static class UIUtilities
{
    /// <summary>
    /// Search a specific object type from a list of a certain object type
    /// </summary>
    /// <typeparam name="ChildType">Type of child object</typeparam>
    /// <param name="obj">Origin object type where search start</param>
    /// <returns>Matched object of the earliest type found</returns>
    public static ChildType? FindChildByType<ChildType>(this DependencyObject obj) where ChildType : DependencyObject
    {
        var obj_child_count = VisualTreeHelper.GetChildrenCount(obj);

        for (var k = 0; k < obj_child_count; k++)
        {
            var child = VisualTreeHelper.GetChild(obj, k);

            if (child is ChildType)
            {
                return (ChildType)child;
            }

            var result = FindChildByType<ChildType>(child);

            if (result is not null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// Search a specific object type through the tree looping up to the root
    /// </summary>
    /// <typeparam name="ParentType">Type of parent object to look up</typeparam>
    /// <param name="obj">Origin object type where search upward start</param>
    /// <returns>Matched parent of the earliest type found</returns>
    public static ParentType? FindParentByType<ParentType>(this DependencyObject obj) where ParentType : DependencyObject
    {
        var item = VisualTreeHelper.GetParent(obj);

        while (item is not null)
        {
            if (item is ParentType)
            {
                break;
            }
            item = VisualTreeHelper.GetParent(item);
        }

        return item as ParentType;
    }

    /// <summary>
    /// Return all TreeViewItems found within a specific parent
    /// </summary>
    /// <param name="parentItem">Parent where TreeViewItem start look down</param>
    /// <returns>A list of TreeViewItems found</returns>
    public static List<TreeViewItem> GetTreeViewItemChildren(this DependencyObject parentItem)
    {
        var items = new List<TreeViewItem>();

        if (parentItem is not null)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parentItem); i++)
            {
                var child = VisualTreeHelper.GetChild(parentItem, i);

                if (child is TreeViewItem item)
                {
                    items.Add(item);
                    continue;
                }

                if (VisualTreeHelper.GetChildrenCount(child) == 0)
                {
                    continue;
                }

                var tree_class_items = GetTreeViewItemChildren(child);
                items.AddRange(tree_class_items);
            }
        }

        return items;
    }

    /// <summary>
    /// Return TreeViewItem's parent
    /// </summary>
    /// <param name="item">Dependency object where start look for parent</param>
    public static ItemsControl GetTreeViewItemParent(this DependencyObject item)
    {
        if (item is TreeView)
        {
            return null;
        }

        var parent = VisualTreeHelper.GetParent(item);

        while (parent is not null)
        {
            if (parent is TreeViewItem or TreeView)
            {
                break;
            }

            parent = VisualTreeHelper.GetParent(parent);
        }

        return parent as ItemsControl;
    }
}
