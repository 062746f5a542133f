using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder415
    {
        public static double ConvertOffset(Unit unit, double offset) => KmlGeometryConverter.ConvertDistance(unit, offset);
    }
}
