using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The definition of a map.
/// </summary>
internal static class InstanceHolder46810
{
    public static CIMMap dugg(Map map) => map.GetDefinition();
}
