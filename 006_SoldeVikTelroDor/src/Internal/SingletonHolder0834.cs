using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0834
    {
        public static bool Invoke(EllipticArcSegment arc) => arc.IsCircular;
    }
}
