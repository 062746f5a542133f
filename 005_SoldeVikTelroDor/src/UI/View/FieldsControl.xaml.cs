/*
 * Lets the user pick fields through an inner AutoCompleteBox and a field grid, keeping each
 * FieldViewModelSimple's IsChecked flag in step with the box's selection. When the DataContext
 * becomes a FieldsControlViewModel, a TwoListSynchronizer links that view model's CheckedFields
 * with the SelectedFields list. The Loaded handler hands that same list to the box as its
 * SelectedItems. Unloaded and every DataContext change detach the current synchronizer. In
 * single-selection mode, a click or Enter on a grid row puts that row's item into the box and
 * unchecks the list toggle button. Opening and closing that button's popup tell the view model
 * whether fields are being changed from the list or from the keyboard.
 */
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using SoldeVik.TelroDor.UI.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for FieldsControl.xaml
    /// </summary>
    public partial class FieldsControl : UserControl, ICustomControl
    {
        /// <summary>
        /// Exists only while a FieldsControlViewModel is the DataContext and the control has not
        /// been unloaded since.
        /// </summary>
        TwoListSynchronizer _checkedFieldsSynchronizer;

        /// <summary>
        /// AddOwner reuses the AutoCompleteBox property definitions, so these properties keep the
        /// same metadata and default values as on the box.
        /// </summary>
        public static readonly DependencyProperty AutoCompleteModeProperty =
            AutoCompleteBox.AutoCompleteModeProperty.AddOwner(typeof(FieldsControl));

        /// <summary>
        /// Only the private setter of SelectedFields can write through this key, so bindings and
        /// outside callers can only read the list.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedFieldsPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedFields", typeof(IList<FieldViewModelSimple>), typeof(FieldsControl), new PropertyMetadata());

        public static readonly DependencyProperty SelectedFieldsPropertyProperty =
            SelectedFieldsPropertyKey.DependencyProperty;

        public static readonly DependencyProperty TextSearchModeProperty =
            AutoCompleteBox.TextSearchModeProperty.AddOwner(typeof(FieldsControl));

        public static readonly DependencyProperty BoxesItemTemplateProperty =
            AutoCompleteBox.BoxesItemTemplateProperty.AddOwner(typeof(FieldsControl));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            AutoCompleteBox.IsDropDownOpenProperty.AddOwner(typeof(FieldsControl));

        public static readonly DependencyProperty DropDownItemTemplateProperty =
            AutoCompleteBox.DropDownItemTemplateProperty.AddOwner(typeof(FieldsControl));

        public FieldsControl()
        {
            this.InitializeComponent();

            Loaded += new RoutedEventHandler(FieldSelectorControl_Loaded);
            Unloaded += new RoutedEventHandler(FieldSelectorControl_Unloaded);
            DataContextChanged += XtFieldsControl_DataContextChanged;
            autoCompleteBox.SelectionChanged += autoCompleteBox_SelectionChanged;
        }

        #region Properties

        public AutoCompleteMode AutoCompleteMode
        {
            get { return (AutoCompleteMode)GetValue(AutoCompleteModeProperty); }
            set { SetValue(AutoCompleteModeProperty, value); }
        }

        public IList<FieldViewModelSimple> SelectedFields
        {
            get { return (IList<FieldViewModelSimple>)GetValue(SelectedFieldsPropertyProperty); }
            private set { SetValue(SelectedFieldsPropertyKey, value); }
        }

        public TextSearchMode TextSearchMode
        {
            get { return (TextSearchMode)GetValue(TextSearchModeProperty); }
            set { SetValue(TextSearchModeProperty, value); }
        }

        public DataTemplate BoxesItemTemplate
        {
            get { return (DataTemplate)GetValue(BoxesItemTemplateProperty); }
            set { SetValue(BoxesItemTemplateProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public DataTemplate DropDownItemTemplate
        {
            get { return (DataTemplate)GetValue(DropDownItemTemplateProperty); }
            set { SetValue(DropDownItemTemplateProperty, value); }
        }

        #endregion

        #region ICustomControl Members

        public UIElement GetDefaultElement()
        {
            return autoCompleteBox;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Detaches before attaching so at most one synchronizer is linked at a time, even when the
        /// DataContext switches between two view models.
        /// </summary>
        void XtFieldsControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(sender is FieldsControl)) return;

            if (_checkedFieldsSynchronizer != null)
            {
                _checkedFieldsSynchronizer.Detach();
                _checkedFieldsSynchronizer = null;
            }

            FieldsControlViewModel viewmodel = e.NewValue as FieldsControlViewModel;

            if (viewmodel != null && _checkedFieldsSynchronizer == null)
            {
                // The casts to the non-generic IList let the synchronizer work on both collections
                // without knowing their item type.
                _checkedFieldsSynchronizer = new TwoListSynchronizer((IList)viewmodel.CheckedFields, (IList)SelectedFields);
                _checkedFieldsSynchronizer.Attach();
            }
        }

        void FieldSelectorControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the SelectedFields list object itself rather than a copy, so selection
            // changes made in the box land in the list the synchronizer watches.
            autoCompleteBox.SelectedItems = SelectedFields;
        }

        /// <summary>
        /// After a detach here, a new synchronizer is created only on the next DataContext change,
        /// not on a later Loaded.
        /// </summary>
        void FieldSelectorControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_checkedFieldsSynchronizer != null)
            {
                _checkedFieldsSynchronizer.Detach();
                _checkedFieldsSynchronizer = null;
            }
        }

        /// <summary>
        /// Mirrors the box's selection onto the items. Removed items are unchecked before added
        /// items are checked, so an item that appears in both lists ends up checked.
        /// </summary>
        void autoCompleteBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (FieldViewModelSimple item in e.RemovedItems)
            {
                item.IsChecked = false;
            }

            // In single-selection mode, when the first added and first removed items are the same
            // object, the method stops after unchecking it. The item is not re-checked.
            if (autoCompleteBox.SelectionMode == SelectionMode.Single && e.AddedItems.OfType<object>().FirstOrDefault() == e.RemovedItems.OfType<object>().FirstOrDefault())
            {
                // Nothing to do here, bug in AutoCompleteBox (?)
                return;
            }

            foreach (FieldViewModelSimple item in e.AddedItems)
            {
                item.IsChecked = true;
            }
        }

        void DataGridRow_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;

            if (row == null) return;

            // Passing true registers the handlers for already-handled events too, so they still
            // run after the row or grid has marked the click or key as handled.
            row.AddHandler(DataGridRow.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRow_PreviewMouseLeftButtonUp), true);
            row.AddHandler(DataGridRow.PreviewKeyDownEvent, new KeyEventHandler(DataGridRow_PreviewKeyDown), true);
        }

        void DataGridRow_Unloaded(object sender, RoutedEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;

            if (row == null) return;

            // A freshly built delegate over the same method and target compares equal, so it
            // removes the handler that was added when the row loaded.
            row.RemoveHandler(DataGridRow.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRow_PreviewMouseLeftButtonUp));
            row.RemoveHandler(DataGridRow.PreviewKeyDownEvent, new KeyEventHandler(DataGridRow_PreviewKeyDown));
        }

        /// <summary>
        /// Handles only single-selection grids. Marking the event handled stops further processing
        /// of the click once the row's item has been pushed into the box.
        /// </summary>
        void DataGridRow_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (fieldsGrid.SelectionMode == DataGridSelectionMode.Single)
            {
                DataGridRow row = sender as DataGridRow;
                if (row == null) return;

                e.Handled = true;
                autoCompleteBox.SelectedItem = row.Item;
                showFieldListButton.IsChecked = false;

                // Clearing the row's own selection leaves the box as the only place that holds the
                // choice.
                row.IsSelected = false;
            }
        }

        void DataGridRow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Does the same as a mouse click on a row, but only when Enter is pressed; other keys
            // pass through untouched.
            if (e.Key == Key.Enter && fieldsGrid.SelectionMode == DataGridSelectionMode.Single)
            {
                DataGridRow row = sender as DataGridRow;
                if (row == null) return;

                e.Handled = true;
                autoCompleteBox.SelectedItem = row.Item;
                showFieldListButton.IsChecked = false;

                row.IsSelected = false;
            }
        }

        /// <summary>
        /// The null-conditional call does nothing when the DataContext is not a
        /// FieldsControlViewModel.
        /// </summary>
        void showFieldListButton_PopupOpened(object sender, EventArgs e)
        {
            (this.DataContext as FieldsControlViewModel)?.SetNodeARelayFieldsChange(Tools.Statistics.FieldsChangedByType.ListOfFields);
        }

        void showFieldListButton_PopupClosed(object sender, EventArgs e)
        {
            (this.DataContext as FieldsControlViewModel)?.SetNodeARelayFieldsChange(Tools.Statistics.FieldsChangedByType.Keyboard);
        }

        #endregion
    }
}
