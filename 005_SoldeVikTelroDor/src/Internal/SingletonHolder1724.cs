using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder1724
{
    public static SpatialReference fexy(SpatialReferenceBase source) => source.SpatialReference;
}
