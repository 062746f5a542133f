/*
 * A WPF two-panel catalog view. The left and right ContentControls each carry a
 * CatalogPanelViewModel, and the shared TotalCatalogViewModel's SelectedPanel marks the active
 * side. Tab commits any pending edit and moves to the other panel, a mouse click selects a panel,
 * and Enter, double-click or the Open menu item opens container items. Keyboard focus is steered
 * to the first cell of a grid row through the FocusDataGrid overloads. Context menus get extra
 * entries on opening, which are removed again on closing, and most handlers catch and log
 * exceptions instead of letting them escape.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ArcGIS.Desktop.Internal.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
    /// <summary>
    /// Interaction logic for TotalCatalogControl.xaml
    /// </summary>
    public partial class TotalCatalogControl
    {
        /// <summary>
        /// Set to true by LeftPanel_KeyboardFocusChanged and to false by
        /// RightPanel_KeyboardFocusChanged; while it is true, TextBox_Loaded leaves focus alone.
        /// </summary>
        private bool _keyboardFocusInDataGrid;
        
        /// <summary>
        /// The name of the <see cref="DataGrid"/> in the panel template.
        /// </summary>
        public const string DataGridName = "ItemsDataGrid";

        /// <summary>
        /// Marker stored in the Tag of every menu entry HandleEnabledItems inserts.
        /// DataGrid_ContextMenuClosing removes entries by reference comparison with this object, so
        /// the menu's own entries stay in place.
        /// </summary>
        private static readonly object Identifier = new object();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public TotalCatalogControl()
        {
            InitializeComponent();

            // Moves the SelectedPanelChanged subscription from the old view model to the new one
            // so only the current model drives focus.
            DataContextChanged += OnDataContextChanged;

            // Tab is caught at the level of the whole control, so a Tab released anywhere inside
            // it switches panels and is marked handled.
            KeyUp += (sender, args) =>
            {
                if (args.Key != Key.Tab)
                {
                    return;
                }
                SwitchPanel(args.OriginalSource);
                args.Handled = true;
            };
        }

        /// <summary>
        /// Callers assume DataContext is a TotalCatalogViewModel; the cast throws for any other
        /// object.
        /// </summary>
        private TotalCatalogViewModel ViewModel => (TotalCatalogViewModel) DataContext;
        
        public ContentControl GetLeftPanel() => LeftPanel;
        public ContentControl GetRightPanel() => RightPanel;

        /// <summary>
        /// Returns at once when the view model is not available. Otherwise it first saves any
        /// pending text, then activates and focuses the panel that is not currently selected.
        /// </summary>
        private void SwitchPanel(object source)
        {
            if (!ViewModel.IsAvailable)
            {
                return;
            }

            try
            {
                if (source is TextBox textBox)
                {
                    // A TextBox inside a grid cell is an in-place edit, so the edit is committed
                    // on the selected panel's grid. A standalone TextBox instead has its Text
                    // pushed to its binding source, so the typed value is kept before focus
                    // leaves.
                    if (TreeHelper.TryFindParent<DataGridCell>(textBox) != null)
                    {
                        var selectedPanel = RightPanel.DataContext == ViewModel.SelectedPanel
                            ? RightPanel
                            : LeftPanel;
                        TreeHelper.FindChild<DataGrid>(selectedPanel, DataGridName).CommitEdit();
                    }
                    else
                    {
                        textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                    }
                }

                // Picks the opposite side: if the left panel is selected the right one is used,
                // otherwise the left. When SelectedPanel matches neither panel, the left one is
                // chosen.
                var dataGrid = LeftPanel.DataContext == ViewModel.SelectedPanel
                    ? RightPanel
                    : LeftPanel;

                var model = (CatalogPanelViewModel) dataGrid.DataContext;
                SelectPanel(model);
                // The ContentControl is focused first, then the first cell of the selected row
                // (row 0 when nothing is selected) in its grid.
                dataGrid.Focus();
                FocusDataGrid(TreeHelper.FindChild<DataGrid>(dataGrid, DataGridName));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue is TotalCatalogViewModel newModel)
                {
                    newModel.SelectedPanelChanged += FocusDataGrid;
                }

                if (e.OldValue is TotalCatalogViewModel oldModel)
                {
                    oldModel.SelectedPanelChanged -= FocusDataGrid;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Runs on SelectedPanelChanged and focuses the grid of the panel whose DataContext is
        /// SelectedPanel, falling back to the left panel.
        /// </summary>
        private void FocusDataGrid()
        {
            try
            {
                FocusDataGrid(TreeHelper.FindChild<DataGrid>(
                    (RightPanel.DataContext == ViewModel.SelectedPanel) ? RightPanel : LeftPanel, DataGridName));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private async void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var row = (DataGridRow) sender;
                await OpenItemAsync(TreeHelper.TryFindParent<DataGrid>(row), row);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            // Set even after a logged exception, so the double-click never reaches other handlers.
            e.Handled = true;
        }

        /// <summary>
        /// Enter on a row that is being edited commits the row edit. On a row that is not editing
        /// it opens the item. Marking the event handled keeps the DataGrid from also acting on
        /// Enter.
        /// </summary>
        private async void Row_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
            {
                return;
            }

            try
            {
                var row = (DataGridRow) sender;
                var dataGrid = TreeHelper.TryFindParent<DataGrid>(row);
                if (row.IsEditing)
                {
                    dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                }
                else
                {
                    await OpenItemAsync(dataGrid, row);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Only container items are opened; others return without effect. The enclosing
        /// ContentControl gets focus before the panel view model opens the item. The call passes
        /// the folder that is current before opening and true. After the await, the grid's selected
        /// item, if any, is scrolled into view.
        /// </summary>
        private static async Task OpenItemAsync(DataGrid dataGrid, DataGridRow row)
        {
            var item = ((ItemViewModel) row.DataContext).Item;
            if (!item.IsContainer)
            {
                return;
            }

            TreeHelper.TryFindParent<ContentControl>(dataGrid).Focus();
            var panel = (CatalogPanelViewModel) dataGrid.DataContext;
            var currentFolder = panel.CurrentFolder;
            await panel.OpenItemAsync(item, currentFolder, true);

            var selectedItem = dataGrid.SelectedItem;
            if (selectedItem != null)
            {
                dataGrid.ScrollIntoView(selectedItem);
            }
        }

        private void ItemsDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            try
            {
                var column = e.Column;

                var columnName = column.SortMemberPath;
                var sortDirection = column.SortDirection;
                // The direction read is whatever SortDirection holds when the event is raised, and
                // Ascending when it is null. Example: SortMemberPath "Name" with no direction
                // records "Name Ascending".
                var direction = sortDirection.HasValue
                    ? sortDirection.Value.ToString()
                    : System.ComponentModel.ListSortDirection.Ascending.ToString();
                
                SingletonHolder2475.Record("catalog", SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType.Sorting, 
                    string.Concat(columnName, " ", direction));
                SingletonHolder2265.RecordEnd("catalog", false);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// A click selects the panel it lands in. Focus moves to the grid only when the click is on
        /// a selected row and the grid has exactly one selected item, so multi-selections are not
        /// disturbed.
        /// </summary>
        private void LeftPanel_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var catalogPanelViewModel = (CatalogPanelViewModel) ((ContentControl)sender).DataContext;
                SelectPanel(catalogPanelViewModel);
                DependencyObject source = e.OriginalSource as DependencyObject;
                if (source is not null && TreeHelper.TryFindParent<DataGrid>(source) is {SelectedItems.Count: 1} dataGrid)
                {
                    var row = TreeHelper.TryFindParent<DataGridRow>(source);
                    if (row is { IsSelected: true }) FocusDataGrid(dataGrid);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// The SelectedPanel change is followed by a queued InvalidateRequerySuggested. Because
        /// BeginInvoke defers it, commands re-query CanExecute after the current input handling
        /// finishes.
        /// </summary>
        private void SelectPanel(CatalogPanelViewModel panel)
        {
            try
            {
                ViewModel.SelectedPanel = panel;
                Application.Current.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void Rename_Click(object sender, RoutedEventArgs e)
        {
            if (!ViewModel.IsAvailable)
            {
                return;
            }

            try
            {
                // BeginEdit starts an edit of the current cell in the selected panel's grid.
                TreeHelper.FindChild<DataGrid>(
                    (RightPanel.DataContext == ViewModel.SelectedPanel) ? RightPanel : LeftPanel, DataGridName).BeginEdit();
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
        
        private void LeftPanel_KeyboardFocusChanged(object o, KeyboardFocusChangedEventArgs e) => _keyboardFocusInDataGrid = true;
        private void RightPanel_KeyboardFocusChanged(object o, KeyboardFocusChangedEventArgs e) => _keyboardFocusInDataGrid = false;

        /// <summary>
        /// The sender is cast to TextBox, so this handler belongs on TextBoxes inside a panel.
        /// After Enter, focus returns to the grid of the nearest ContentControl ancestor.
        /// </summary>
        private void ItemsDataGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                try
                {
                    FocusDataGrid(TreeHelper.FindChild<DataGrid>(
                        TreeHelper.TryFindParent<ContentControl>((TextBox) sender), DataGridName));
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }

                e.Handled = true;
            }

        }

            /// <summary>
            /// The sender is treated as a DataGridRow. Focus is moved to the row's first cell only
            /// if all of these hold: the flag is false, the row is selected, the panel view model
            /// reports IsDataGridFocused, and no grid cell already has keyboard focus. This keeps
            /// newly loaded rows from taking focus away otherwise.
            /// </summary>
            private void TextBox_Loaded(object sender, RoutedEventArgs e)
		    {
                    if (_keyboardFocusInDataGrid)
                    {
                        return;
                    }
			
                    try
                    {
                        var row = (DataGridRow)sender;
                        if (!row.IsSelected)
                            return;

                        var viewModel = (CatalogPanelViewModel) TreeHelper.TryFindParent<DataGrid>(row).DataContext;
                        if(!viewModel.IsDataGridFocused)
                            return;
				
                        if (Keyboard.FocusedElement is DataGridCell)
                            return;
				
                        FocusDataGrid(row);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
		        }

            /// <summary>
            /// A null grid is ignored, as is a grid whose row containers are not yet generated.
            /// SelectedIndex -1 (no selection) becomes 0, so the first row is used. A row that has
            /// no realized container yields null and nothing is focused.
            /// </summary>
            private static void FocusDataGrid(DataGrid dataGrid)
            {
                if (dataGrid == null)
                {
                    return;
                }

                try
                {
                    var generator = dataGrid.ItemContainerGenerator;
                    if (generator.Status != GeneratorStatus.ContainersGenerated)
                    {
                        return;
                    }

                    var index = Math.Max(dataGrid.SelectedIndex, 0);
                    var row = generator.ContainerFromIndex(index) as DataGridRow;
                    if (row != null)
                    {
                        FocusDataGrid(row);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            
            /// <summary>
            /// Focuses the cell at column index 0 through the row's cells presenter. If no
            /// presenter or cell container exists, nothing happens. There is no try block here, so
            /// callers must handle exceptions.
            /// </summary>
            private static void FocusDataGrid(DataGridRow row)
            {
                var presenter = row.FindChildren<DataGridCellsPresenter>(true).FirstOrDefault();
                if (presenter == null)
                {
                    return;
                }

                if (presenter.ItemContainerGenerator.ContainerFromIndex(0) is DataGridCell cell)
                {
                    cell.Focus();
                }
            }

        private async void OpenItem_Click(object sender, RoutedEventArgs e)
        {
            if (!ViewModel.IsAvailable)
            {
                return;
            }

            try
            {
                // The row is the context menu's PlacementTarget, so this menu item must sit in a
                // ContextMenu attached to a DataGridRow.
                var row = (DataGridRow) ((ContextMenu) ((MenuItem) sender).Parent).PlacementTarget;
                await OpenItemAsync(TreeHelper.TryFindParent<DataGrid>(row), row);
            }
            catch (Exception exception)
            {
                Log.Error(exception);
            }

            e.Handled = true;
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {

            if (!ViewModel.IsAvailable)
            {
                return;
            }

            try
            {
                var target = ((ContextMenu) ((MenuItem) sender).Parent).PlacementTarget;
                var row = target as DataGridRow;
                // The menu may be attached to a row or to the grid itself. A row resolves to its
                // parent grid, and any other target leaves the items unrefreshed.
                var dataGrid = row?.TryFindParent<DataGrid>() ?? target as DataGrid;
                if (dataGrid != null)
                {
                    dataGrid.Items.Refresh();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void DataGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            HandleEnabledItems(((FrameworkElement)sender).ContextMenu.Items);
        }

        /// <summary>
        /// The tags are reversed and each is inserted at index 0, which restores their original
        /// order at the top. Example: tags A, B become B, A. The separator goes in at 0, then B,
        /// then A, giving A, B, separator, followed by the existing entries. With no tags the menu
        /// is unchanged.
        /// </summary>
        private static void HandleEnabledItems(ItemCollection items)
        {
            var selectedTags = ItemWrapper.GetSelectedTagsStrings().Reverse().ToArray();
            if (!selectedTags.Any())
            {
                return;
            }
            
            items.Insert(0, new Separator { Tag = Identifier });
            foreach (var tag in selectedTags)
            {
                items.Insert(0, new MenuItem { Header = tag, Tag = Identifier });
            }
        }

        private void DataGrid_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            var items = ((FrameworkElement)sender).ContextMenu.Items;
            // ToArray takes a snapshot first, because removing from the ItemCollection while
            // enumerating it would invalidate the enumeration.
            foreach (var item in items.Cast<FrameworkElement>().Where(m => m.Tag == Identifier).ToArray())
            {
                items.Remove(item);
            }
        }

        private void ItemsDataGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // F3 with no modifiers runs ViewCommand when it can execute and is marked handled
            // either way. The method then reaches the Ctrl+A check, which returns because the key
            // is not A.
            if (e.Key == Key.F3 && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (DataContext is TotalCatalogViewModel catalogViewModel
                    && catalogViewModel.ViewCommand.CanExecute(null))
                {
                    catalogViewModel.ViewCommand.Execute(null);
                }

                e.Handled = true;
            }

            // Ctrl+A is accepted whenever Control is among the modifiers, so Ctrl+Shift+A also
            // selects all.
            if (e.Key != Key.A || !Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                return;
            }

            try
            {
                var dataGrid = (DataGrid) sender;

                dataGrid.SelectAll();

                // After SelectAll, the first ParentItemViewModel is removed from the selected
                // panel's SelectedItems list, so that entry is excluded from the selection. The
                // list used is the one on ViewModel.SelectedPanel, not the one on the sender's
                // DataContext.
                var viewModel = ViewModel.SelectedPanel;

                var firstOrDefault = viewModel.Items.FirstOrDefault(m => m is ParentItemViewModel) ;
                var index = firstOrDefault != null ? viewModel.SelectedItems.IndexOf(firstOrDefault) : -1;

                if (index >= 0)
                {
                    viewModel.SelectedItems.RemoveAt(index);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void ItemsDataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var visual = e.OriginalSource as UIElement;
                // Acts only on a plain left click, with neither Ctrl nor Shift held, on a cell of
                // an already-selected row while more than one row is selected. In that case a
                // synthetic left MouseDown is raised on the cell. The original event is not marked
                // handled and continues routing.
                if (visual != null
                    && TreeHelper.TryFindParent<DataGridCell>(visual) is { } cell
                    && sender is DataGrid grid
                    && grid.SelectedItems.Count > 1
                    && e.ChangedButton == MouseButton.Left
                    && !Keyboard.Modifiers.HasFlag(ModifierKeys.Control)
                    && !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    && TreeHelper.TryFindParent<DataGridRow>(visual) is { IsSelected: true})
                {
                    cell.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, MouseButton.Left)
                    {
                        RoutedEvent = Mouse.MouseDownEvent,
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
