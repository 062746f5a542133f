using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows a message box over a window.
/// </summary>
internal static class StaticInstanceHolder035
{
    public static void ShowMessage(Window owner, string message, string title)
    {
        if (owner is null)
            MessageBox.Show(message, title);
        else
            MessageBox.Show(owner, message, title);
    }
}
