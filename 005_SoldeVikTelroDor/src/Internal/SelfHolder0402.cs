using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text shown for a map member: its name.
/// </summary>
internal static class SelfHolder0402
{
    public static string dumc(MapMember member) => member.Name;
}
