using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ArcStartAngleReader
    {
        public static double GetStartAngle(EllipticArcSegment arc) => arc.StartAngle;
    }
}
