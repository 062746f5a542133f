/*
 * Code-behind that focuses the pick button on each activation and routes the always-enabled Close
 * and Help commands: Close shuts the window, and Help runs the view model's ShowHelpCommand.
 */
using System;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.ViewModels.EyeDropper;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.EyeDropper;

/// <summary>
/// Interaction logic for EyeDropperWindow.xaml
/// </summary>
public partial class EyeDropperWindow : MetroWindow
{
    public EyeDropperWindow() => InitializeComponent();

    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);
        // Runs on every activation, so keyboard focus returns to PickNewButton each time the
        // window is reactivated.
        PickNewButton.Focus();
    }

    private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Skips closing if another handler already marked the command handled.
        if (e.Handled)
            return;

        this.Close();
    }
    private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;
    private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Help does nothing unless the DataContext is an EyeDropperViewModel.
        if (DataContext is not EyeDropperViewModel vm)
            return;

        vm.ShowHelpCommand.Execute(null);
    }

}
