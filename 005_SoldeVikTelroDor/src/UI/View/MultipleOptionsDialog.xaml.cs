/*
 * Provides the code-behind for a MetroWindow dialog: it wires the help and close routed commands
 * and lets callers close it with a true or false result. The help command reads an optional help
 * id from a BaseMultipleOptionsViewModel data context and passes it to LocalizedHelpProvider.
 * OnClosed records that the window has closed, and CloseWindow checks that flag before setting
 * DialogResult and closing.
 */
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View;

/// <summary>
/// Interaction logic for MultipleOptionsDialog.xaml
/// </summary>
public partial class MultipleOptionsDialog : MetroWindow
{
    /// <summary>
    /// Set only by OnClosed and never reset, so CloseWindow can skip a window that has already
    /// closed.
    /// </summary>
    private bool _isClosed;

    public MultipleOptionsDialog()
    {
        // Uses the current culture so that bindings in the XAML format values for the user's
        // locale.
        this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
        this.InitializeComponent();
    }

    private void HelpBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    private void HelpBinding_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Help does nothing when the data context is some other type or has no help id.
        if (this.DataContext is not BaseMultipleOptionsViewModel viewModel)
        {
            return;
        }

        var helpId = viewModel.HelpId;
        if (helpId is null)
        {
            return;
        }

        LocalizedHelpProvider.Instance.ShowHelp(null, helpId.Value);
    }

    protected override void OnClosed(EventArgs e)
    {
        this._isClosed = true;
        base.OnClosed(e);
    }

    private void CloseWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        e.Handled = true;
        SystemCommands.CloseWindow(this);
    }

    private void CloseWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    // close dialog with the given result
    public void CloseWindow(bool withOkDlgResult)
    {
        // The result is set and Close called unless the window has both closed and unloaded.
        if (this.IsLoaded || !this._isClosed)
        {
            this.DialogResult = withOkDlgResult;
            this.Close();
        }
    }
}
