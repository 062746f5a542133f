using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a map member's time settings.
/// </summary>
internal static class InstanceHolder2445
{
    public static void exns(MapMember member, TimeParameters time) => member.SetTime(time);
}
