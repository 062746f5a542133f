using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Finds the triangle vertices around a point.
/// </summary>
internal static class SingletonHolder1944
{
    public static GeometryRecord<MapPoint2>[] fezq(GeometryStreamSerializer serializer, MapPoint2 point) => serializer.Deserialize(point);
}
