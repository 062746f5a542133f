using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder06612
{
    public static Dataset dtbi(MapMember member) => member.GetDataset();
}
