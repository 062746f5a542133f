using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder40711
{
    public static Unit dyno(SplitPolygonsParameters parameters) => parameters.DistanceUnit;
}
