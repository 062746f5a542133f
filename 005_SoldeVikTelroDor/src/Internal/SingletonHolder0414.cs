using System.Windows;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The main window of an application.
/// </summary>
internal static class SingletonHolder0414
{
    public static Window GetMainWindow(Application application) => application?.MainWindow;
}
