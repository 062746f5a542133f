using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A map member's time settings.
/// </summary>
internal static class InstanceHolder2465
{
    public static TimeParameters exnw(MapMember member) => member.GetTime();
}
