using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a layer's definition.
/// </summary>
internal static class SingletonHolder01612
{
    public static CIMBaseLayer drju(Layer layer) => layer.GetDefinition();
}
