using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder04213
{
    public static bool dszm(MapMember member) => member is StandaloneTable;
}
