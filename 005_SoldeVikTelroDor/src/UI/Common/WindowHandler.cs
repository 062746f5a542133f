/*
 * Wraps a WPF window so callers can close it and show messages without holding the window
 * themselves, and adds static helpers for finding DataGrid cells in the visual tree. When the
 * window is a MetroWindow, messages use the MahApps async dialog; otherwise they use the ArcGIS
 * Pro MessageBox. Both two-button prompts go through RequestMessage. It records the focused
 * element and some of its ancestors, shows the dialog, runs the chosen callback, and then walks
 * that record to give keyboard focus back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.Common
{
    public class WindowHandler
    {
        /// <summary>
        /// If this is null, RequestCloseWidow and RequestShowMessage return without doing anything,
        /// while RequestMessage falls back to the ArcGIS message box.
        /// </summary>
        protected Window _window;
        public WindowHandler(Window window)
        {
            _window = window;
        }
        public void RequestCloseWidow(object sender, bool? dialogResult)
        {
            Window window = _window;
            if (window == null) return;
            // Inside a modal loop, as under ShowDialog, setting DialogResult ends the dialog and
            // passes the value to the caller. Outside one the window is just closed.
            if (ComponentDispatcher.IsThreadModal)
            {
                _window.DialogResult = dialogResult;
            }
            else
            {
                _window.Close();
            }
        }

        public async void RequestShowMessage(string messageText, string caption, Action<object> postSyncAction = null, object parameter = null)
        {
            if (_window == null) return;
            if (_window is MetroWindow metroWindow)
            {
                await metroWindow.ShowMessageAsync(caption, messageText, MessageDialogStyle.Affirmative, new MetroDialogSettings()
                {
                    ColorScheme = MetroDialogColorScheme.Accented,
                    AnimateShow = true,
                    AnimateHide = true
                });
            }
            else
            {
                ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show(messageText);
            }
            // Because this comes after the await, the callback runs only once the Metro dialog has
            // closed.
            postSyncAction?.Invoke(parameter);
        }

        public async void RequestMessage(string messageText, string caption, Action<object> yesAction, Action<object> noAction, object parameter, string affirmativeButtonText, string negativeButtonText)
        {
            // This is captured before the dialog takes focus, so RestoreFocus has something to
            // return focus to.
            List<IInputElement> focusedElements = GetFocusables();
            MessageDialogResult result;
            if (_window is MetroWindow metroWindow)
            {
                result = await metroWindow.ShowMessageAsync(caption, messageText, MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings()
                {
                    AffirmativeButtonText = affirmativeButtonText,
                    NegativeButtonText = negativeButtonText,
                    ColorScheme = MetroDialogColorScheme.Accented
                });
            }
            else
            {
                // The ArcGIS result is mapped onto the Metro result type so both branches share
                // the dispatch below. Any answer other than Yes counts as negative.
                result = ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show(messageText, caption, MessageBoxButton.YesNo) == MessageBoxResult.Yes
                    ? MessageDialogResult.Affirmative
                    : MessageDialogResult.Negative;
            }
            if (result == MessageDialogResult.Affirmative)
            {
                yesAction?.Invoke(parameter);
            }
            else
            {
                noAction?.Invoke(parameter);
            }
            RestoreFocus(focusedElements);
        }

        public void RequestYesNoMessage(string messageText, string caption, Action<object> yesAction, Action<object> noAction, object parameter)
        {
            // Button captions come from the internal provider methods, with the affirmative
            // caption first to match RequestMessage's parameter order.
            RequestMessage(
                messageText, 
                caption, 
                yesAction, 
                noAction, 
                parameter, 
                SoldeVik.TelroDor.Internal.InstanceHolder4698.dexr(),
                SoldeVik.TelroDor.Internal.InstanceHolder4818.deyp()
            );
        }
        public void RequestOkCancelMessage(string messageText, string caption, Action<object> yesAction, Action<object> noAction, object parameter)
        {
            RequestMessage(
                messageText, 
                caption, 
                yesAction, 
                noAction, 
                parameter, 
                SoldeVik.TelroDor.Internal.OkButtonTextProvider.doxc(),
                SoldeVik.TelroDor.Internal.InstanceHolder4838.deyt()
            );
        }

        /// <summary>
        /// Tries the saved elements innermost first and skips nulls. Focus can be refused, so the
        /// loop stops only when keyboard focus has really landed on an element; otherwise it moves
        /// on to the next ancestor.
        /// </summary>
        private static void RestoreFocus(List<IInputElement> elements)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                IInputElement inputElement = elements[i];
                if (inputElement == null)
                {
                    continue;
                }
                inputElement.Focus();
                if (inputElement == Keyboard.FocusedElement)
                {
                    break;
                }
            }
        }

        private static List<IInputElement> GetFocusables()
        {
            List<IInputElement> list = new List<IInputElement>();
            DependencyObject reference = Keyboard.FocusedElement as DependencyObject;
            // Keeps at most three focusable elements, starting at the focused one and climbing
            // visual parents. Ancestors that cannot take focus do not count toward the three. The
            // loop stops early at the root, or at once if nothing is focused.
            while (list.Count < 3)
            {
                if (reference == null)
                {
                    break;
                }
                IInputElement inputElement = reference as IInputElement;
                if (inputElement != null && inputElement.Focusable)
                {
                    list.Add(inputElement);
                }
                reference = VisualTreeHelper.GetParent(reference);
            }
            return list;
        }

        /// <summary>
        /// Returns null for a null row or when no cells presenter can be built. If the cell is
        /// virtualized, the column is scrolled into view and the cell is requested again, so column
        /// must be a valid index into dataGrid.Columns.
        /// </summary>
        public static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, int column)
        {
            if (rowContainer == null)
            {
                return null;
            }

            DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);

            // try to get the cell but it may possibly be virtualized
            if (presenter == null)
            {
                // Applying the template builds the row's visual children, so the search can
                // succeed on a row that has not been laid out yet.
                rowContainer.ApplyTemplate();
                presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
            }
            if (presenter == null)
            {
                return null;
            }

            DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            if (cell == null)
            {
                // bring the column into view
                dataGrid.ScrollIntoView(rowContainer.Item, dataGrid.Columns[column]);
                cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
            }
            return cell;
        }

        /// <summary>
        /// Searches depth-first, trying each child and then its subtree before the next sibling, so
        /// the first match in that order wins. The start object itself is never tested.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }
                else
                {
                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
    }
}
