using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The vertical unit of a layer's 3D properties.
/// </summary>
internal static class InstanceHolder514
{
    public static Unit eety(CIM3DLayerProperties properties) => properties.VerticalUnit;
}
