using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0324
    {
        public static double wlk(List<Segment> first, List<Segment> second, ref Coordinate2D firstNearest, ref Coordinate2D secondNearest, ref int? firstIndex, ref int? secondIndex) => SegmentDistances.ClosestPairDistance(first, second, ref firstNearest, ref secondNearest, ref firstIndex, ref secondIndex);
    }
}
