/*
 * Code-behind for the eye dropper window. When the window is activated, it puts focus on the pick
 * button. Its Close and Help commands are always enabled. Close runs only when the command carries
 * a parameter, and Help is passed to an EyeDropperViewModel data context.
 */
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.Tools.EyeDropper;

/// <summary>
/// Interaction logic for the EyeDropperWindow
/// </summary>
public partial class EyeDropperWindow : MetroWindow
{
    /// <summary>
    /// Constructor
    /// </summary>
    public EyeDropperWindow()
    {
        InitializeComponent();
    }

    #region Events

    protected override void OnActivated(System.EventArgs e)
    {
        base.OnActivated(e);

        // Each activation, including a return to the window, moves keyboard focus back to the pick
        // button.
        PickNewButton.Focus();
    }

    private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // A Close command that carries no parameter leaves the window open.
        if (e.Parameter == null)
            return;

        Close();
    }

    private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }

    private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // If the data context is missing or of another type, Help does nothing.
        if (DataContext is not EyeDropperViewModel viewModel)
            return;

        viewModel.ShowHelp();
    }

    #endregion Events
}
