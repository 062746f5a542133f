using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder054
{
    public static SpatialReference ehyy(SpatialReference spatialReference, Distance distance) =>
        spatialReference == null || distance == null || !distance.HasValue
            ? spatialReference
            : InstanceHolder32611.dtvi(spatialReference, SingletonHolder40111.dync(distance.Value, distance.Units, spatialReference));
}
