/*
 * Puts back the previous selection when a change on a Selector leaves nothing selected, so the
 * user cannot clear the selection.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
public sealed class KeepOneItemSelectedBehavior : BaseElementBehavior<Selector>
{
    protected override void OnCustomAttach()
    {
        AssociatedObject.SelectionChanged += AssociatedObjectOnSelectionChanged;
    }

    protected override void OnCustomDetach()
    {
        AssociatedObject.SelectionChanged -= AssociatedObjectOnSelectionChanged;
    }

    private void AssociatedObjectOnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        Selector? selector = (Selector)sender;
        if (selector.SelectedItem is not null)
            return;

        // Only the first removed item is restored, and only while it is still in Items. An item
        // that has left the collection leaves the selection empty.
        if (e.RemovedItems.Count > 0)
        {
            object removedItem = e.RemovedItems[0];
            if (selector.Items.Contains(removedItem))
                selector.SelectedItem = removedItem;
        }
    }
}
}
