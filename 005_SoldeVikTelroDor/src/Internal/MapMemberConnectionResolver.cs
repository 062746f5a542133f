using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class MapMemberConnectionResolver
{
    public static CIMDataConnection dssk(MapMember member) => member.GetDataConnection();
    public static CIMDataConnection GetDataConnection(MapMember member) => member.GetDataConnection();
}
