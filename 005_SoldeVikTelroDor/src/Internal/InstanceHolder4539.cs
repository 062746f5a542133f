using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Closes a window.
/// </summary>
internal static class InstanceHolder4539
{
    public static void dewl(Window window) => window.Close();
}
