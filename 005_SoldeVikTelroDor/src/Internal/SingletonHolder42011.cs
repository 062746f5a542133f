using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder42011
{
    public static void dyoo(SplitPolygonsCursor cursor, Unit unit) => cursor.BufferUnits = unit;
}
