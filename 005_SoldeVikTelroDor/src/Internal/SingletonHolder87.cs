using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder87
{
    public static MapPoint2 ferk(MapPoint point) => point.ToPoint2D();
}
