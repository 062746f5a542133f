using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.Algorithms.Core.Geometry
{
    public static class GeometryExtensions
    {
        /// <summary>
        /// Crossing-number test; a point on the boundary counts as inside unless excludeBoundary.
        /// </summary>
        public static bool IsInside(this Point point, Polygon polygon, bool excludeBoundary)
        {
            var inside = false;
            foreach (var segment in polygon.Parts.SelectMany(part => part))
            {
                Point start = segment.StartPoint, end = segment.EndPoint;
                if (point.X == end.X && point.Y == end.Y)
                    return !excludeBoundary;
                if ((end.Y > point.Y) == (start.Y > point.Y))
                    continue;
                var cross = (point.X - end.X) * (start.Y - end.Y) - (point.Y - end.Y) * (start.X - end.X);
                if (cross == 0)
                    return !excludeBoundary;
                if ((cross < 0) != (start.Y < end.Y))
                    inside = !inside;
            }

            return inside;
        }

        public static bool IsInside(this Point point, Envelope envelope)
        {
            return point.X >= envelope.XMin && point.X <= envelope.XMax && point.Y >= envelope.YMin && point.Y <= envelope.YMax;
        }

        public static bool IsStrictlyInside(this Point point, Envelope envelope)
        {
            return point.X > envelope.XMin && point.X < envelope.XMax && point.Y > envelope.YMin && point.Y < envelope.YMax;
        }

        public static double GetArea(this Polygon polygon)
        {
            return System.Math.Abs(polygon.Parts.Sum(GetRingArea));
        }

        /// <summary>
        /// Signed ring area, positive for a clockwise ring.
        /// </summary>
        public static double GetRingArea(this IEnumerable<Segment> ring)
        {
            return -ring.Sum(s => s.StartPoint.X * s.EndPoint.Y - s.EndPoint.X * s.StartPoint.Y) / 2;
        }

        public static T GetGeometry<T>(this IXTGeometry geometry) where T : Geometry
        {
            return (geometry as GeometryWrapper)?.Geometry as T;
        }
    }
}
