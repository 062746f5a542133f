using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The elevation surface of a layer definition.
/// </summary>
internal static class InstanceHolder510
{
    public static CIMLayerElevationSurface eetq(CIMBaseLayer layer) => layer.LayerElevation;
}
