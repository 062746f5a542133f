using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows a window under a name whose placement is restored and kept.
/// </summary>
internal static class SingletonHolder1525
{
    public static void Register(string windowName, Window window) => WindowPersistence.AttachWindowPersistence(windowName, window);
}
