/*
 * Dialog window that hosts a caller-supplied coordinate system picker and closes on OK. The window
 * attaches its own nested view model, which provides the title and a second OK command. The routed
 * OK command closes the window directly. The view model's OkCommand takes the window as its
 * parameter instead, and either sets DialogResult or calls Close depending on whether the dialog
 * is modal.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class CoordinateSystemSelectorWindow : MetroWindow
    {
        public CoordinateSystemSelectorWindow()
        {
            InitializeComponent();

            DataContext = new CoordinateSystemSelectorViewModel();
        }

        /// <summary>
        /// Replaces any content the placeholder already holds.
        /// </summary>
        public void AddArcGisControl(UserControl control)
        {
            coordinateSystemSelectorControl.Content = control;
        }

        private void OkCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Marking the event handled first stops it bubbling even when the DataContext check
            // below fails.
            e.Handled = true;

            if (DataContext is not CoordinateSystemSelectorViewModel)
            {
                return;
            }

            Close();
        }

        private void OkCommand_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // OK is never disabled.
            e.CanExecute = e.Handled = true;
        }

        #region Nested type: CoordinateSystemSelectorViewModel

        public class CoordinateSystemSelectorViewModel : BaseViewModel
        {
            #region Private fields and consts

            private ICommand _okCommand;

            #endregion

            public ICommand OkCommand
            {
                get
                {
                    // Created on first access and cached for later gets.
                    return _okCommand ??= new RelayCommand(w =>
                    {
                        if (w is not Window window)
                            return;

                        // Under ShowDialog the thread is modal, and setting DialogResult closes
                        // the dialog and returns true to the caller. In a non-modal window, WPF
                        // throws when DialogResult is set, so Close is used there.
                        if (ComponentDispatcher.IsThreadModal)
                        {
                            window.DialogResult = true;
                            return;
                        }

                        window.Close();
                    });
                }
            }

            public string Title
            {
                get => _title;
                set => SetProperty(ref _title, value);
            }

            private string _title = "TelroDor";
        }

        #endregion
    }
}
