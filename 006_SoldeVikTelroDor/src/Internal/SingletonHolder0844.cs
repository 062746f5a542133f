using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0844
    {
        public static EllipticArcSegment Invoke(Segment segment) => (EllipticArcSegment)segment;
    }
}
