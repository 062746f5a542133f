using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The 3D properties of a layer definition.
/// </summary>
internal static class InstanceHolder512
{
    public static CIM3DLayerProperties eetu(CIMBaseLayer layer) => layer.Layer3DProperties;
}
