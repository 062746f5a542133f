using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The window a message is shown over: the application's main window.
/// </summary>
internal static class Slot051
{
    public static Window GetOwnerWindow() => Application.Current?.MainWindow;
}
