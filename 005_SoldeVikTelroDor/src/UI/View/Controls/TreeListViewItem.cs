using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls
{
    /// <summary>
    /// A row of a <see cref="TreeListView"/>; its child rows are rows of the same kind.
    /// </summary>
    public class TreeListViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
    }
}
