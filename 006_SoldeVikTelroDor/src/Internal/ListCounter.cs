using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ListCounter
    {
        public static int nwa(List<Segment> segments) => segments.Count;
    }
}
