using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a window's dialog result.
/// </summary>
internal static class SingletonHolder4709
{
    public static void dlbt(Window window, bool? result) => window.DialogResult = result;
}
