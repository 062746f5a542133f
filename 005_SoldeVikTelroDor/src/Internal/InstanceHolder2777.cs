using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks a routed event (a command's execution or its can-execute query) handled.
/// </summary>
internal static class InstanceHolder2777
{
    public static void cses(RoutedEventArgs e, bool handled) => e.Handled = handled;
}
