using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a layer its (changed) cartographic definition.
/// </summary>
internal static class SingletonHolder03011
{
    public static void drkw(Layer layer, CIMBaseLayer definition) => layer.SetDefinition(definition);
}
