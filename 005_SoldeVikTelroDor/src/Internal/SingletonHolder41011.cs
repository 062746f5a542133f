using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder41011
{
    public static void SetBufferUnit(SplitPolygonsParameters parameters, Unit unit) => parameters.DistanceUnit = unit;
    public static void dynu(SplitPolygonsParameters parameters, Unit unit) => parameters.DistanceUnit = unit;
}
