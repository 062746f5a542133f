/*
 * Code-behind for a MetroWindow that edits a list of field schema definitions shown in
 * FieldDefinitionListBox. Routed-command and click handlers pass the command parameter to
 * SchemaDefinitionViewModel, or the list's current selection when the parameter is null. The view
 * model does the adding, copying, cutting, pasting, deleting, importing and exporting. Once it has
 * changed the list, AddAll or the queued blocks in the delete and cut handlers reselect, scroll to
 * and focus the affected rows on the dispatcher. When the window closes, it checks the fields for
 * errors and, if any remain, shows a message dialog; the _handle flag lets the close started from
 * that dialog skip the check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class SchemaDefinitionWindow : MetroWindow
    {
        public SchemaDefinitionWindow()
        {
            // Takes the language tag from the current culture so that formatting in bindings
            // follows the user's culture. It is set before InitializeComponent so the elements
            // built from XAML inherit it from the start.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
        }

        /// <summary>
        /// When true, OnClosing returns right after the base call and skips the dialog and error
        /// checks. Only CloseWindow writes it, so every CloseWindow call resets it to its argument.
        /// </summary>
        private bool _handle = false;

        /// <summary>
        /// Assumes DataContext holds a SchemaDefinitionViewModel; any other object makes this cast
        /// throw.
        /// </summary>
        private SchemaDefinitionViewModel ViewModel => (SchemaDefinitionViewModel)DataContext;
        
        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // A close already cancelled by the base class or by another handler is left alone, and
            // a close started by CloseWindow(true) goes through without asking again.
            if (e.Cancel || _handle)
                return;

            // While a dialog is open inside the window, let it handle this event.
            BaseMetroDialog currentDialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(this);
            // An open MahApps dialog takes precedence, so a close request while it is showing does
            // not start the error prompt.
            if (currentDialog != null && currentDialog.IsVisible)
            {
                e.Cancel = true;
                return;
            }

            // With no field reporting errors in its properties, the close proceeds unchanged.
            if (!ViewModel.FieldsCollection.Any(a => a.HasErrorsInProperties))
                return;

            e.Cancel = true;
            var settings = new MetroDialogSettings();
            settings.ColorScheme = MetroDialogColorScheme.Accented;
            settings.DefaultButtonFocus = MessageDialogResult.Affirmative;
            // The affirmative button closes the window; the negative button, which is the one that
            // answers "keep editing", leaves it open.
            settings.AffirmativeButtonText = "Close anyway";
            settings.NegativeButtonText = "Keep editing";
            var result = await this.ShowMessageAsync("Data has errors", "There are unresolved field schema errors in the table. Would you like to keep editing?", MessageDialogStyle.AffirmativeAndNegative, settings);
            // Any result other than Affirmative, including a dismissed dialog, returns and leaves
            // the window open.
            if (result != MessageDialogResult.Affirmative)
                return;

            e.Cancel = false;
            // Passing true sets _handle, so the OnClosing triggered by this Close returns early
            // instead of showing the dialog a second time.
            CloseWindow(true);
        }

        private void OkButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The OK command is always enabled, even while fields have errors; the check happens
            // in OnClosing.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void OkButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // Uses the default false, so closing through OK still goes through the field error
            // check.
            CloseWindow();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            CloseWindow();
        }

        private void CloseWindow(bool env = false)
        {
            // Set before Close because Close raises OnClosing, which reads this flag.
            _handle = env;
            // Moves focus to the window before closing.
            Focus();
            Close();
        }

        private async void ImportFieldsButton_Click(object sender, RoutedEventArgs e)
        {
            // The fields returned by the view model are selected and focused through AddAll; a
            // null or empty result leaves the selection as it is.
            var result = await ViewModel.AddFieldsFromDatasetAsync(null);
            AddAll(result);
        }

        private async void LoadFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            var result = await ViewModel.ImportSchemaAsync(null);
            // Stops when the import reports failure or leaves the list empty, because there is no
            // first row to show.
            if (!result || !FieldDefinitionListBox.HasItems)
                return;

            // Forces a layout pass so the rows for the newly loaded items exist before scrolling
            // to and focusing the first one.
            FieldDefinitionListBox.UpdateLayout();
            var first = FieldDefinitionListBox.Items.GetItemAt(0);
            FieldDefinitionListBox.ScrollIntoView(first);
            if (FieldDefinitionListBox.ItemContainerGenerator.ContainerFromItem(first) is UIElement container && container.Focusable)
                container.Focus();
        }

        private async void SaveFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            await ViewModel.ExportSchemaAsync(null);
        }

        private void AddNewFieldButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = ViewModel.CanAddNewField();
        }

        private void AddNewFieldButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // The template comes from the command parameter or, if that is null, from the selected
            // rows. AddNewField may return null, in which case the selection is left alone.
            FieldDescriptorViewModel field = SchemaDefinitionViewModel.GetFieldTemplate(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
            var newField = ViewModel.AddNewField(field);
            if (newField != null)
                AddAll(new[] { newField });
        }

        private void CopyFieldsButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            // CanCopy receives the same parameter-or-selection value that Copy uses in the
            // Executed handler.
            e.CanExecute = ViewModel.CanCopy(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
        }

        private void CopyFieldsButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            ViewModel.Copy(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
        }

        private void DeleteFieldsButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = ViewModel.CanDelete(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
        }

        private void DeleteFieldsButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // Finds an anchor field to keep the position after deletion: the parameter itself,
            // else the first field in a parameter collection, else the first selected field.
            var field = e.Parameter as FieldDescriptorViewModel;
            if (field is null)
            {

                var selection = e.Parameter as System.Collections.IEnumerable;
                if (selection is null)
                    field = null;
                else
                    field = selection.OfType<FieldDescriptorViewModel>().FirstOrDefault();

                if (field is null)
                {
                    field = FieldDefinitionListBox.SelectedItems.OfType<FieldDescriptorViewModel>().FirstOrDefault();
                }

            }
            // Records the anchor's index and the row count before deleting. With no anchor, oIndex
            // is -1 and the handler returns before any reselection.
            var oIndex = field is null ? -1 : FieldDefinitionListBox.Items.IndexOf(field);
            var c = FieldDefinitionListBox.Items.Count;
            ViewModel.Delete(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
            
            var cNew = FieldDefinitionListBox.Items.Count;
            // If the count did not drop, nothing was removed and the selection is left as it is.
            if (c <= cNew) return;

            var scrollTo = -1;
            // Chooses the row now at the anchor's old position, or the last row when that position
            // is past the end. Example: with 5 rows, deleting index 2 leaves 4 and reselects index
            // 2, the former next row; deleting index 4 leaves 4 and reselects index 3.
            if (cNew > oIndex)
                scrollTo = oIndex;
            else if (cNew > 0)
                scrollTo = cNew - 1;
            else
                return;
            if (scrollTo < 0) return;

            // Queued at Input priority, which runs after pending layout and rendering, so the list
            // has rebuilt its rows before ScrollIntoView and ContainerFromIndex are called.
            FieldDefinitionListBox.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new Action<ListBox, int>((o, r) =>
                {
                    if (!o.HasItems)
                        return;
                    var v9 = o.Items[r];
                    o.SelectedItems.Clear();
                    o.ScrollIntoView(v9);
                    o.SelectedItems.Add(v9);
                    // A container can still be missing if the row has not been generated, and then
                    // only the selection and scroll take effect.
                    if (!(o.ItemContainerGenerator.ContainerFromIndex(r) is UIElement visualItem))
                        return;

                    if (visualItem.Focusable)
                        visualItem.Focus();
                }), FieldDefinitionListBox, scrollTo);
        }

        private void PasteFieldsButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            // Unlike the other CanExecute handlers, CanPaste gets the raw parameter, without the
            // selection fallback.
            e.CanExecute = ViewModel.CanPaste(e.Parameter);
        }

        private void PasteFieldsButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // The pasted fields that come back are selected and focused through AddAll.
            AddAll(ViewModel.Paste(e.Parameter ?? FieldDefinitionListBox.SelectedItems));
        }

        private void CutFieldsButton_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.Handled = true;
            e.CanExecute = ViewModel.CanCut(e.Parameter ?? FieldDefinitionListBox.SelectedItems);
        }

        private void CutFieldsButton_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            // Uses the same anchor, count comparison and reselection logic as the delete handler,
            // so after a cut the row at the anchor's old position, or the last row, becomes
            // selected.
            var field = e.Parameter as FieldDescriptorViewModel;
            if (field is null)
            {

                var selection = e.Parameter as System.Collections.IEnumerable;
                if (selection is null)
                    field = null;
                else
                    field = selection.OfType<FieldDescriptorViewModel>().FirstOrDefault();

                if (field is null)
                {
                    field = FieldDefinitionListBox.SelectedItems.OfType<FieldDescriptorViewModel>().FirstOrDefault();
                }

            }
            var oIndex = field is null ? -1 : FieldDefinitionListBox.Items.IndexOf(field);
            var c = FieldDefinitionListBox.Items.Count;
            ViewModel.Cut(e.Parameter ?? FieldDefinitionListBox.SelectedItems);

            var cNew = FieldDefinitionListBox.Items.Count;
            if (c <= cNew) return;

            var scrollTo = -1;
            if (cNew > oIndex)
                scrollTo = oIndex;
            else if (cNew > 0)
                scrollTo = cNew - 1;
            else
                return;
            if (scrollTo < 0) return;

            FieldDefinitionListBox.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                new Action<ListBox, int>((o, r) =>
                {
                    if (!o.HasItems)
                        return;
                    var v9 = o.Items[r];
                    o.SelectedItems.Clear();
                    o.ScrollIntoView(v9);
                    o.SelectedItems.Add(v9);
                    if (!(o.ItemContainerGenerator.ContainerFromIndex(r) is UIElement visualItem))
                        return;

                    if (visualItem.Focusable)
                        visualItem.Focus();
                }), FieldDefinitionListBox, scrollTo);
        }

        private void AddAll(IReadOnlyCollection<FieldDescriptorViewModel> fields)
        {
            // A null or empty collection leaves the current selection untouched.
            if (fields == null || fields.Count == 0)
                return;
            // Deferred at Input priority so that rows for items just added to the bound collection
            // exist before they are selected and focused. The array wraps fields as the single
            // argument to the lambda.
            FieldDefinitionListBox.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action<ListBox, System.Collections.IEnumerable>( (
                listBox,
                fds) => {
                    if (!listBox.HasItems)
                        return;
                    var isFirst = true;
                    var isFocused = false;
                    foreach (var value in fds)
                    {
                        // Items that did not end up in the list are skipped and do not count as
                        // the first item.
                        if (!listBox.Items.Contains(value))
                            continue;

                        // The old selection is cleared only once, when the first matching item is
                        // found, so that all added items end up selected together and the view
                        // scrolls to the first of them.
                        if (isFirst == true)
                        {
                            isFirst = false;
                            listBox.SelectedItems.Clear();
                            listBox.ScrollIntoView(value);
                        }

                        // Focus moves to the first visible row container that accepts it, and no
                        // later row takes it away.
                        if (isFocused == false)
                        {
                            if ((listBox.ItemContainerGenerator.ContainerFromItem(value) is UIElement container) && container.IsVisible)
                                isFocused = container.Focus();
                        }

                        listBox.SelectedItems.Add(value);
                    }

                }), FieldDefinitionListBox, new object[] { fields });
        }
    }
}
