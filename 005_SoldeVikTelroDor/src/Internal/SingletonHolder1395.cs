using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The connection status of a map member's data source.
/// </summary>
internal static class SingletonHolder1395
{
    public static ConnectionStatus cnqn(MapMember member) => member.ConnectionStatus;
}
