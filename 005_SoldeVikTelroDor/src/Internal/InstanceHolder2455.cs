using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns a map member's time off.
/// </summary>
internal static class InstanceHolder2455
{
    public static void exnu(MapMember member) => member.DisableTime();
}
