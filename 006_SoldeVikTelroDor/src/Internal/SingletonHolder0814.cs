using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0814
    {
        public static LineSegment Invoke(Segment segment) => (LineSegment)segment;
    }
}
