/*
 * Provides a window in which domain filters are edited as rows of a data grid and counts how it is
 * used in per-tool statistics. The constructor counts each Loaded event as a show and creates a
 * helper tied to the closed-by-user statistic. Both ways of closing, the close command and OK,
 * call ClearStatistics on that helper and then Close; only OK counts an apply, and only after
 * every filter row is valid. The grid handlers commit pending edits on focus changes and manage
 * selection, while ValueToStringConverter turns bound values, enums included, into display text.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class DomainManagerFilterWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Built once per window with this window, the tool name and the FilterEditorClosedByUser
        /// statistic.
        /// </summary>
        private readonly WindowClosedByUserStatisticsHelper _closedByUserStatisticsHelper;

        #region Konstruktoren

        public DomainManagerFilterWindow()
        {
            InitializeComponent();
            MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
            // Created after InitializeComponent, so the helper receives a fully built window.
            _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, ToolName, StatisticsPropertyType.FilterEditorClosedByUser);

            Loaded += (sender, e) =>
            {
                // Runs on every Loaded event, so the show counter rises each time the window is
                // loaded.
                StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterEditorShow);
            };
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gets the tools name.
        /// </summary>
        /// <value> The tools name. </value>
        private string ToolName => XtSingleton<DomainManagerTool>.Instance.Name;

        #endregion

        #region Ereignishandler

        #region Fenster

        private void CloseWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // DialogResult may be set only on a window opened with ShowDialog; on a modeless
            // window WPF throws InvalidOperationException.
            if(ComponentDispatcher.IsThreadModal)
            {
                DialogResult = false;
            }
            _closedByUserStatisticsHelper.ClearStatistics();
            Close();
        }

        private void CloseWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void NewCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while the grid's editable view is adding a new row, so there is
            // something to commit.
            e.CanExecute = FiltersDataGrid != null && ((IEditableCollectionView)FiltersDataGrid.Items).IsAddingNew;
            e.Handled = true;
        }

        private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if(FiltersDataGrid != null)
            {
                IEditableCollectionView view = FiltersDataGrid.Items;
                if(view.IsAddingNew)
                {
                    // Captured before CommitNew, because CurrentAddItem becomes null once the add
                    // is committed.
                    var newItem = view.CurrentAddItem;
                    view.CommitNew();
                    // Deferred through the dispatcher so the grid has taken in the committed row
                    // before it is selected and scrolled into view.
                    Dispatcher.BeginInvoke(new Action<DataGrid, object>((dataGrid, obj) =>
                    {
                        dataGrid.SelectedItem = obj;
                        dataGrid.ScrollIntoView(obj);
                    }), FiltersDataGrid, newItem);
                }
            }
            e.Handled = true;
        }

        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // OfType skips items that are not DomainFilterViewModel, such as the grid's new-item
            // placeholder, so only real rows are validated.
            if(FiltersDataGrid.Items.OfType<DomainFilterViewModel>().Any(x => !x.IsValid))
            {
                // With one invalid row, the message is shown and the method returns, so the window
                // stays open and nothing is counted.
                await this.ShowMessageAsync(SoldeVik.TelroDor.Properties.Resources.DomainManagerFilterWindowPopupQuestionCaption, SoldeVik.TelroDor.Properties.Resources.DomainManagerFilterWindowPopupQuestionMessage, MessageDialogStyle.Affirmative, null);
                return;
            }
            if(ComponentDispatcher.IsThreadModal)
            {
                DialogResult = true;
            }
            _closedByUserStatisticsHelper.ClearStatistics();
            // The apply counter rises only on this path, after validation has passed.
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterEditorApply);
            Close();
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// The toolbar handlers only increase a usage counter; they change no grid data here.
        /// </summary>
        private void AddNewItemButton_Click(object sender, RoutedEventArgs e)
        {
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterEditorAdd);
        }

        private void DeleteSelectedItemsButton_Click(object sender, RoutedEventArgs e) => StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterEditorDelete);

        private void SelectAllItemsButton_Click(object sender, RoutedEventArgs e) => StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.FilterEditorSelectAll);

        #endregion

        #region DataGrid

        private void FiltersDataGrid_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click whose source is the ScrollViewer landed on empty grid space, and it clears
            // the selection.
            if(e.OriginalSource is ScrollViewer)
            {
                ((DataGrid)sender).UnselectAll();
            }
        }

        private void FiltersDataGrid_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // When a cell that is not in edit mode loses focus, the grid commits any pending row
            // edit.
            if(e.OriginalSource is DataGridCell cell && !cell.IsEditing)
            {
                if(!(sender is DataGrid grid))
                {
                    return;
                }
                grid.CommitEdit();
            }
        }

        private void FiltersDataGrid_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Gaining focus on a cell that is not editing also commits, so an edit is not left
            // open when moving between cells.
            if(e.OriginalSource is DataGridCell cell && !cell.IsEditing)
            {
                if(!(sender is DataGrid grid))
                {
                    return;
                }
                grid.CommitEdit();
            }
        }

        #endregion

        #endregion
    }

    public sealed class ValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value stays null, so the binding target shows nothing.
            if(value == null)
            {
                return null;
            }
            if(value.GetType().IsEnum)
            {
                // Returns the declared constant name rather than culture-formatted text; a value
                // that matches no single constant makes Enum.GetName return null.
                return Enum.GetName(value.GetType(), (Enum)value);
            }
            return System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter works one way only, so it is meant for one-way bindings.
            throw new NotSupportedException();
        }
    }
}
