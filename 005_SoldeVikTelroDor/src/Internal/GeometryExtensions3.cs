using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Provides extension methods related to measurement of a <see cref="Geometry"/>.
    /// </summary>
    internal static partial class GeometryExtensions3
    {
        public enum RingOrientation
        {
            Clockwise = 0,
            CounterClockwise = 1
        }

        /// <summary>
        /// Gets a code for the geometry type: 1 for points, 2 for multipoints, 3 for polylines, 4 for polygons, otherwise -1.
        /// </summary>
        public static long GetGeometryCode(this GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Point: return 1;
                case GeometryType.Multipoint: return 2;
                case GeometryType.Polyline: return 3;
                case GeometryType.Polygon: return 4;
            }
            return -1;
        }

        /// <summary>
        /// Returns the orientation of a ring (clockwise or counter-clockwise).
        /// </summary>
        /// <param name="ring">The ring.</param>
        public static RingOrientation GetRingOrientation(this ReadOnlySegmentCollection ring)
        {
            if (ring == null)
                throw new ArgumentNullException(nameof(ring));

            var coordinates = ring.SelectMany(s => new[] { s.StartCoordinate, s.EndCoordinate }).ToList();

            var area = 0.0d; // variables to obtain area of a ring

            for (var j = 0; j < coordinates.Count - 1; j++)
            {
                var p1 = j == coordinates.Count - 2
                             ? coordinates[0]
                             : coordinates[j + 1];
                var x1 = p1.X;
                var y2 = coordinates[j].Y;
                var x2 = coordinates[j].X;
                var y1 = p1.Y;
                //compute area of a segment of a ring and add them progressivelly
                area += (x2 * y1) - (x1 * y2);
            }

            return area > 0.0 ? RingOrientation.CounterClockwise : RingOrientation.Clockwise;
        }

        /// <summary>
        /// Counts the counter-clockwise rings (the holes) of the polygon.
        /// </summary>
        /// <param name="polygon">The polygon.</param>
        public static int CountHoles(this Polygon polygon)
        {
            if (polygon == null)
                throw new ArgumentNullException(nameof(polygon));

            return polygon.Parts.Count(part => part.GetRingOrientation() == RingOrientation.CounterClockwise);
        }

        /// <summary>
        /// Sum of the point counts of all shapes.
        /// </summary>
        /// <param name="shapes"></param>
        /// <returns></returns>
        public static int SumPartCounts(this IEnumerable<Multipart> shapes)
        {
            if (shapes == null)
                throw new ArgumentNullException(nameof(shapes));

            return shapes.Sum(m => m.GetVertexCount());
        }

        /// <summary>
        /// Returns the number of points for this Multipart.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns>Returns the number of points for this Multipart</returns>
        public static int GetVertexCount(this Multipart shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            return shape.PointCount;
        }

        /// <summary>
        /// Gets the point count of the geometry based on the geometry type.
        /// For polygons, polylines and multipoints the number of points is returned.
        /// For points the value 1 is returned. Other geometries get the value 0.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <returns>Returns the number of coordinates for this geometry</returns>
        public static int GetGeometryVertexCount(this Geometry geometry)
        {
            var type = geometry.GeometryType;

            switch (type)
            {
                case GeometryType.Point:
                    return 1;

                case GeometryType.Multipoint:
                    return ((Multipoint)geometry).PointCount;

                case GeometryType.Polyline:
                    return ((Polyline)geometry).PointCount;

                case GeometryType.Polygon:
                    return ((Polygon)geometry).PointCount;
            }
            return 0;
        }

        /// <summary>
        /// Writes the ring counts of each geometry into the counts array, starting at the offset.
        /// </summary>
        public static void FillPartCounts(IEnumerable<Geometry> g, long[] counts, int offset)
        {
            foreach (var m in g)
                offset = m.WriteRingCounts(counts, offset);
        }

        /// <summary>
        /// Writes the number of points of each polygon ring into the counts array, starting at the offset.
        /// Counts of counter-clockwise rings are multiplied by the hole factor.
        /// </summary>
        /// <returns>The offset after the last written count.</returns>
        public static int WriteRingCounts(this Geometry g, long[] counts, int offset, int holeFactor = 1)
        {
            foreach (var part in ((Polygon)g).Parts)
            {
                var n = part.Count + 1; // add 1 since each ring has number of segments, so need to count last endpoint in each ring
                if (part.GetRingOrientation() == RingOrientation.CounterClockwise)
                    n *= holeFactor;
                counts[offset++] = n;
            }
            return offset;
        }

        /// <summary>
        /// Splits a polygon with more than one clockwise ring into polygons of one outer ring each, together with the holes it contains.
        /// </summary>
        public static IEnumerable<Polygon> EnumeratePolygons(this Polygon polygon, SpatialReference spatialReference = null)
        {
            if (polygon == null || polygon.IsEmpty)
                yield break;

            if (!polygon.Parts.Select(part => part.GetRingOrientation()).Where(o => o == RingOrientation.Clockwise).Skip(1).Any())
            {
                yield return polygon;
                yield break;
            }

            var builder = new PolygonBuilderEx((SpatialReference)null);
            builder.SpatialReference = spatialReference ?? polygon.SpatialReference;
            builder.HasZ = polygon.HasZ;
            builder.HasM = polygon.HasM;

            var rings = polygon.Parts.Select(part =>
            {
                builder.SetEmpty();
                builder.AddPart(part);
                return builder.ToGeometry();
            }).ToList();
            var outerRings = rings.Where(p => p.Area > 0d).ToList();
            var holes = rings.Where(p => p.Area < 0d).ToList();

            foreach (var outer in outerRings)
            {
                builder.SetEmpty();
                builder.AddParts(outer.Parts);
                foreach (var hole in holes.Where(h => GeometryEngine.Instance.Contains(outer, GeometryEngine.Instance.ReverseOrientation(h))))
                    builder.AddParts(hole.Parts);
                yield return builder.ToGeometry();
            }
        }

        /// <summary>
        /// Returns true if the polyline is closed (same starting and ending point) or has no points.
        /// </summary>
        /// <param name="polyline">The polyline.</param>
        public static bool IsClosed(this Polyline polyline)
        {
            if (polyline == null)
                throw new ArgumentNullException(nameof(polyline));

            var points = polyline.Points;
            if (points.Any())
                return points.First().IsEqual(points.Last());
            return true;
        }

        /// <summary>
        /// Returns the number of segments in all parts of this Multipart.
        /// </summary>
        /// <param name="shape">The shape.</param>
        public static int CountSegments(this Multipart shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            return shape.Parts.Sum(part => part.Count);
        }

        /// <summary>
        /// Returns true if any segment of this Multipart matches.
        /// </summary>
        /// <param name="shape">The shape.</param>
        public static bool HasMatchingSegment(this Multipart shape)
        {
            if (shape == null)
                throw new ArgumentNullException(nameof(shape));

            return shape.Parts.SelectMany(part => part).Any(segment => segment.IsCurve);
        }

        /// <summary>
        /// Returns a polygon made of the parts of both polygons.
        /// </summary>
        public static Polygon CombinePolygons(this Polygon polygon, Polygon other)
        {
            var builder = new PolygonBuilderEx(polygon);
            builder.AddParts(other.Parts);
            return builder.ToGeometry();
        }
    }
}
