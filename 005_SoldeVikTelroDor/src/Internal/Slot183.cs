using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Activates a pane.
/// </summary>
internal static class Slot183
{
    public static void cowc(Pane pane) => pane.Activate();
}
