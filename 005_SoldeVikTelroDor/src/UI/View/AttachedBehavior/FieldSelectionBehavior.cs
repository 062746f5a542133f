/*
 * Turns a left click or a Space key press on a row of a single-selection DataGrid into a choice of
 * that row's field. The field view model is marked selected, while the grid row itself is left
 * unselected. Handlers are added when the behavior attaches and removed when it detaches.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.UI;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    /// <summary>
    /// Defines the attached behavior for selecting fields in a DataGrid.
    /// </summary>
    internal sealed class FieldSelectionBehavior : BaseElementBehavior<DataGrid>
    {
        protected override void OnCustomAttach()
        {
            // The true argument makes the handler run even for events that an inner control has
            // already marked handled.
            AssociatedObject.AddHandler(UIElement.PreviewMouseLeftButtonUpEvent,
                new MouseButtonEventHandler(DataGridRow_PreviewMouseLeftButtonUp), true);
            AssociatedObject.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(DataGridRow_PreviewKeyDown),
                true);
        }

        protected override void OnCustomDetach()
        {
            // A new delegate for the same instance method compares equal to the one that was
            // added, so this call removes it.
            AssociatedObject.RemoveHandler(UIElement.PreviewMouseLeftButtonUpEvent,
                new MouseButtonEventHandler(DataGridRow_PreviewMouseLeftButtonUp));
            AssociatedObject.RemoveHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(DataGridRow_PreviewKeyDown));
        }

        private void DataGridRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Select(sender, e);
        }

        private void DataGridRow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Use space as keyboard shortcut to select a field
            if (e.Key == Key.Space)
            {
                Select(sender, e);
            }
        }

        private void Select(object sender, System.Windows.RoutedEventArgs e)
        {
            // In any other selection mode the grid's own selection is left alone.
            if (AssociatedObject.SelectionMode != DataGridSelectionMode.Single)
            {
                return;
            }

            var originalElement = e.OriginalSource as System.Windows.UIElement;
            if (originalElement == null)
            {
                return;
            }

            var dataGridCellInfo = originalElement.FindParentByType<DataGridRow>();
            if (dataGridCellInfo == null)
            {
                return;
            }

            // Marking the event handled keeps later handlers from acting on this click or key
            // press.
            e.Handled = true;

            var fsvm = (FieldsSelectorViewModel)AssociatedObject.DataContext;
            fsvm.SetFieldsCheckedState(f => false, false);

            ((FieldViewModelSimple)dataGridCellInfo.Item).IsSelected = true;

            // The row is then deselected, so the choice is kept on the field view model and not in
            // the grid's selection.
            dataGridCellInfo.IsSelected = false;
        }
    }
}
