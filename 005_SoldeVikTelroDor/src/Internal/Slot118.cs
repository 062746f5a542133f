using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Shows and activates a dock pane.
/// </summary>
internal static class Slot118
{
    public static void corc(DockPane pane) => pane.Activate();
}
