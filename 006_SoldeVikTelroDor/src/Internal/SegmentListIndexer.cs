using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SegmentListIndexer
    {
        public static Segment nwe(List<Segment> segments, int index) => segments[index];
    }
}
