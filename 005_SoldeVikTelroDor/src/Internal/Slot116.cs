using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The dock pane manager of the host.
/// </summary>
internal static class Slot116
{
    public static DockPaneManager coqy() => FrameworkApplication.DockPaneManager;
}
