using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name of a map member.
/// </summary>
internal static class LayerNameReader
{
    public static string GetName(MapMember member) => member?.Name;
}
