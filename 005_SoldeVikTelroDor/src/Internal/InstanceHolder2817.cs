using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Closes a window.
/// </summary>
internal static class InstanceHolder2817
{
    public static void csfa(Window window) => window.Close();
}
