using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a standalone table is shown: it is in a map.
/// </summary>
internal static class StandaloneTableFlags
{
    public static bool IsVisible(StandaloneTable table) => table.Map != null;
}
