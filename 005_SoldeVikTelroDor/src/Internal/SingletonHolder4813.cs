using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder4813
{
    public static void Invoke(GeometryQuery query, GeometryType geometryType) => query.GeometryType = geometryType;
}
