using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates a valued point record.
/// </summary>
internal static class SingletonHolder1894
{
    public static ScaledGeometryRecord<MapPoint2> Create(MapPoint2 point, long id, double value) => new ScaledGeometryRecord<MapPoint2>(point, id, value);

    public static ScaledGeometryRecord<MapPoint2> fezg(MapPoint2 location, double weight, long id) => new ScaledGeometryRecord<MapPoint2>(location, id, weight);
}
