/*
 * Hosts a UserControl inside a MetroWindow and closes the window through an OK command. SetContent
 * places the control and merges the application's resources into it. The nested ViewModel supplies
 * a bindable title and a lazily created OkCommand whose parameter is the window to close. The
 * window's own OK routed-command handler closes the window only when its data context is that
 * nested ViewModel.
 */
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.View;

public partial class SimpleWindow : MetroWindow
{
    public SimpleWindow()
    {
        this.InitializeComponent();
    }

    public void SetContent(UserControl control)
    {
        this.contentControl.Content = control;
        // Merging the application resources lets app-level styles and brushes resolve inside the
        // hosted control.
        control.Resources.MergedDictionaries.Add(Application.Current.Resources);
    }

    private void OkCommand_Executed(object p, ExecutedRoutedEventArgs e)
    {
        e.Handled = true;
        // With any other data context, the command is still marked handled but the window stays
        // open.
        if((DataContext as ViewModel) != null)
        {
            SystemCommands.CloseWindow(this);
        }
    }

    private void OkCommand_CanExecute(object p, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    public class ViewModel : BaseViewModel
    {
        private string _title; public string Title { get => _title; set => SetProperty(ref _title, value); }

        private System.Windows.Input.ICommand _okCommand;
        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance.
                if (_okCommand == null)
                {
                    _okCommand = new RelayCommand(p =>
                    {
                        // Parameters that are not a Window are ignored.
                        if (p is Window wp)
                        {
                            // When the thread is running a modal loop, as under ShowDialog,
                            // setting DialogResult to true closes the window and reports true to
                            // the caller. Otherwise a plain Close is used.
                            if (ComponentDispatcher.IsThreadModal)
                            {
                                wp.DialogResult = true;
                                return;
                            }

                            wp.Close();
                        }
                    });
                }
                return _okCommand;
            }
        }
    }
}
