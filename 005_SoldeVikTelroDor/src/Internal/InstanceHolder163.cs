using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates an empty polygon or polyline.
/// </summary>
internal static class InstanceHolder163
{
    public static Geometry eats(GeometryType type, SpatialReference spatialReference, bool hasZ, bool hasM) => type switch
    {
        GeometryType.Polygon => new PolygonBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry(),
        GeometryType.Polyline => new PolylineBuilderEx(spatialReference) { HasZ = hasZ, HasM = hasM }.ToGeometry(),
        _ => throw new ArgumentOutOfRangeException(nameof(type))
    };
}
