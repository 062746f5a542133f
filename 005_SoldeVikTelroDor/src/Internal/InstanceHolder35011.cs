using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a point lies off a geometry: farther than the xy tolerance, or (z compared) at another height than the geometry there.
/// </summary>
internal static class InstanceHolder35011
{
    public static bool IsOff(Geometry geometry, MapPoint point, bool compareZ)
    {
        SpatialReference spatialReference = geometry.SpatialReference;
        MapPoint nearest;
        double distance;
        if (geometry is Multipart multipart)
        {
            nearest = GeometryEngine.Instance.QueryPointAndDistance(multipart, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength, out _, out distance, out _);
        }
        else
        {
            ProximityResult result = GeometryEngine.Instance.NearestPoint(geometry, point);
            nearest = result.Point;
            distance = result.Distance;
        }
        if (nearest == null || distance > (spatialReference?.XYTolerance ?? 0d))
            return true;
        return compareZ && point.HasZ && nearest.HasZ && Math.Abs(nearest.Z - point.Z) > (spatialReference?.ZTolerance ?? 0d);
    }
}
