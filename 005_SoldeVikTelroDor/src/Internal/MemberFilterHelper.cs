using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a copied layer property can be read from or written to a map member at all (a layer or table whose properties can be copied).
/// </summary>
internal static class MemberFilterHelper
{
    public static bool IsMemberAvailable(MapPropertyBase property, MapMember member) => member.IsSupportedLayer();

    public static bool ewsd(MapPropertyBase property, MapMember member) => member.IsSupportedLayer();
}
