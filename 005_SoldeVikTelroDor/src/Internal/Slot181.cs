using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The panes of the host.
/// </summary>
internal static class Slot181
{
    public static PaneCollection covy() => FrameworkApplication.Panes;
}
