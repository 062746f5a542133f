using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1444
    {
        public static double GetCentralAngle(EllipticArcSegment arc) => arc.CentralAngle;
    }
}
