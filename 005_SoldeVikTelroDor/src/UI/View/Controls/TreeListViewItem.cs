using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls
{
    // The item container of the tree list view: a tree view item whose children get tree list view items too.
    public class TreeListViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new TreeListViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListViewItem;
    }

    public partial class TreeListView
    {
        // The item containers of an items control (the tree or one of its items), in the order of its items.
        private static List<TreeViewItem> GetAllItems(ItemsControl c)
        {
            var items = new List<TreeViewItem>();
            for (int i = 0; i < c.Items.Count; i++)
            {
                if (c.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem item)
                    items.Add(item);
            }
            return items;
        }
    }
}
