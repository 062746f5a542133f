using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder04313
{
    public static string dszo(MapMember member) => (member as IDisplayTable)?.GetTable()?.GetDefinition().GetDatasetType().ToString();
}
