using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Renames a layer or table.
/// </summary>
internal static class zml
{
    public static void dyyk(MapMember member, string name) => member.SetName(name);
}
