using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a map member's time is on.
/// </summary>
internal static class InstanceHolder2485
{
    public static bool exoa(MapMember member) => member.IsTimeEnabled;
}
