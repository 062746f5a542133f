/*
 * Holds back closing the window until the view model confirms it asynchronously, then closes again
 * on its own.
 */
using System.Windows;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects;

// ReSharper disable once RedundantExtendsListEntry
public partial class FindProjectsWindow : MetroWindow
{
    /// <summary>
    /// Set only after confirmation, so the second Close call skips the prompt.
    /// </summary>
    private bool _forceClosing;

    public FindProjectsWindow()
    {
        InitializeComponent();
        MetroDialogOptions.ColorScheme = MetroDialogColorScheme.Accented;
    }

    /// <summary>
    /// The close is cancelled before awaiting, because the event has finished by the time the await
    /// resumes. On confirmation, Close re-enters this handler with _forceClosing set.
    /// </summary>
    protected override async void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        base.OnClosing(e);
        if (!e.Cancel && !_forceClosing)
        {
            e.Cancel = true;
            if (await ((FindProjectsViewModel)DataContext).ConfirmClosing())
            {
                _forceClosing = true;

                Close();
            }
        }
    }
}
