using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds a dock pane by its id.
/// </summary>
internal static class Slot117
{
    public static DockPane cora(DockPaneManager manager, string id) => manager.Find(id);
}
