using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0344
    {
        public static double wlo(List<Segment> first, List<Segment> second, ref int? firstIndex, ref int? secondIndex) => SegmentDistances.FarthestPairDistance(first, second, ref firstIndex, ref secondIndex);
    }
}
