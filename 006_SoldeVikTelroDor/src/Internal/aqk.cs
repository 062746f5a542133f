using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    // Puts unordered polylines in chaining order: from the first line on, each next line is the one
    // whose start or end lies nearest to the current end, turned round when its end is nearer.
    internal static class aqk
    {
        public static IEnumerable<Polyline> obr(IGeometryEngine engine, List<Polyline> polylines)
        {
            List<Polyline> left = polylines.Where(p => p != null && !p.IsEmpty).ToList();
            if (left.Count == 0)
                yield break;
            Polyline current = left[0];
            left.RemoveAt(0);
            yield return current;
            while (left.Count > 0)
            {
                MapPoint end = current.Points[current.PointCount - 1];
                int best = 0;
                bool reverse = false;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < left.Count; i++)
                {
                    double toStart = Distance(end, left[i].Points[0]);
                    double toEnd = Distance(end, left[i].Points[left[i].PointCount - 1]);
                    if (toStart < bestDistance) { bestDistance = toStart; best = i; reverse = false; }
                    if (toEnd < bestDistance) { bestDistance = toEnd; best = i; reverse = true; }
                }
                current = reverse ? (Polyline)engine.ReverseOrientation(left[best]) : left[best];
                left.RemoveAt(best);
                yield return current;
            }
        }

        private static double Distance(MapPoint a, MapPoint b) => (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
    }
}
