/*
 * Extension helpers for ArcGIS Core geometries that classify ring orientation with a shoelace sum,
 * count points, parts, segments and rings, split a polygon with several outer rings into one
 * polygon per outer ring with its holes, and append one polygon's parts to another.
 * GetRingDirection is the shared test that CountRings, WriteRingIndices and
 * EnumerateSimplePolygons build on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    static class GeometryExtensions3
    {
        public enum RingDirection
        {
            Forward = 0,
            Reverse = 1,
        }

        static public long GetDimension(this GeometryType gt)
        {
            switch (gt)
            {
                case GeometryType.Point: return 1;
                case GeometryType.Multipoint: return 2;
                case GeometryType.Polyline: return 3;
                case GeometryType.Polygon: return 4;
                default: return -1;
            }
        }

        /// <summary>
        /// Only segment endpoints are used, so curves count as chords. Each segment adds x1*y2 -
        /// x2*y1, and the last pair wraps to the first start point. A counterclockwise unit square
        /// (0,0),(1,0),(1,1),(0,1) sums to 2 and gives Reverse. An empty or single-segment
        /// collection sums to 0 and gives Forward.
        /// </summary>
        static public RingDirection GetRingDirection(this ReadOnlySegmentCollection sc)
        {
            if (sc == null) throw new Exception($"Trying to calculate clock direction of null");
            double sum = 0;
            var seg = sc.SelectMany(s => new Coordinate2D[] { s.StartCoordinate, s.EndCoordinate }).ToList();
            for (int i = 0; i < seg.Count - 1; i++)
            {
                var p1 = seg[i];
                var p2 = i == seg.Count - 2 ? seg[0] : seg[i + 1];
                var dX = p1.X;
                var dY = p1.Y;
                var dX1 = p2.X;
                var dY1 = p2.Y;
                sum += dX * dY1 - dX1 * dY;
            }
            return sum > 0 ? RingDirection.Reverse : RingDirection.Forward;
        }

        static public int CountRings(this Polygon p)
        {
            if (p == null) throw new Exception($"Trying to count inner rings of null");
            // Counts parts whose shoelace sum is not positive; an empty polygon gives 0.
            return p.Parts.Count(k => k.GetRingDirection() == RingDirection.Forward);
        }

        static public int GetTotalPartCount(this IEnumerable<Multipart> ps)
        {
            if (ps == null) throw new Exception($"Trying to count inner rings of null");
            return ps.Sum(p => p.PartCount);
        }

        static public int GetVertexCount(this Multipart g)
        {
            if (g == null) throw new Exception($"Trying to part count of null");
            return g.PointCount;
        }

        static public int GetPartCount(this Geometry g)
        {
            // A null g throws NullReferenceException here. A multipoint reports its point count,
            // and any other type, such as an envelope, gives 0.
            switch (g.GeometryType)
            {
                case GeometryType.Point: return 1;
                case GeometryType.Multipoint: return ((Multipoint)g).PointCount;
                case GeometryType.Polyline: return ((Multipart)g).PartCount;
                case GeometryType.Polygon: return ((Multipart)g).PartCount;
            }
            return 0;
        }

        /// <summary>
        /// i is passed by value, so the caller never sees the index after the last ring written.
        /// With v = 1, no value is negated.
        /// </summary>
        static public void FillGeometryPartCounts(IEnumerable<Geometry> geoms, long[] counts, int i)
        {
            foreach (Geometry geometry1 in geoms)
                i = geometry1.WriteRingIndices(counts, i, 1);
        }

        /// <summary>
        /// Non-polygons fail the cast. Each ring writes its segment count plus one, times v if it
        /// is Reverse, and counts must have a slot for every ring. Returns the next free index.
        /// </summary>
        static public int WriteRingIndices(this Geometry g, long[] counts, int i, int v = 1)
        {
            foreach (ReadOnlySegmentCollection p in ((Polygon)g).Parts)
            {
                var x = p.Count() + 1;
                if (p.GetRingDirection() == RingDirection.Reverse)
                    x *= v;
                counts[i++] = x;
            }
            return i;
        }

        static public IEnumerable<Polygon> EnumerateSimplePolygons(this Polygon p, SpatialReference s = null)
        {
            if (p == null || p.IsEmpty) yield break;
            // With at most one Forward ring, p itself is yielded unchanged, and s is ignored.
            if (!p.Parts.Select(k => k.GetRingDirection()).Where(y => y == RingDirection.Forward).Skip(1).Any())
            {
                yield return p;
                yield break;
            }

            var nextPolygon = new PolygonBuilderEx((SpatialReference)null);
            nextPolygon.SpatialReference = s ?? p.SpatialReference;
            nextPolygon.HasM = p.HasM;
            nextPolygon.HasZ = p.HasZ;

            // ToList is needed because the lambda reuses the shared builder. If it stayed lazy, it
            // would run inside the outer loop and overwrite the polygon being built.
            var parts = p.Parts.Select(b =>
            {
                nextPolygon.SetEmpty();
                nextPolygon.AddPart(b);
                return nextPolygon.ToGeometry();
            }).ToList();

            // Zero-area parts fall into neither list and are dropped. A hole inside several outers
            // is added to each of them.
            var outers = parts.Where(b => b.Area > 0).ToList();
            var inners = parts.Where(b => b.Area < 0).ToList();

            foreach (var outer in outers)
            {
                nextPolygon.SetEmpty();
                nextPolygon.AddParts(outer.Parts);
                foreach (var inner in inners.Where(i => GeometryEngine.Instance.Contains(outer, GeometryEngine.Instance.ReverseOrientation(i))))
                {
                    nextPolygon.AddParts(inner.Parts);
                }

                yield return nextPolygon.ToGeometry();
            }
        }

        static public bool IsClosedPolyline(this Polyline e)
        {
            if (e == null) throw new Exception($"Trying to check if polyline is closed loop of null");
            var pa = e.Points;
            // An empty polyline counts as closed. Only the very first and very last points are
            // compared, across all parts.
            if (!pa.Any()) return true;
            var first = pa.First();
            var last = pa.Last();
            return first.IsEqual(last);
        }

        static public int GetSegmentCount(this Multipart p)
        {
            if (p == null) throw new Exception($"Trying to get inner parts of null");
            return p.Parts.Sum(sc => sc.Count());
        }

        static public bool HasDegenerateSegment(this Multipart p)
        {
            if (p == null) throw new Exception($"Trying to check segments of null");
            // True as soon as any segment in any part is a curve.
            return p.Parts.SelectMany(sc => sc).Any(seg => seg.IsCurve);
        }

        static public Polygon Combine(this Polygon p, Polygon p2)
        {
            // p2's parts are appended without dissolving, and the result keeps p's spatial
            // reference.
            var poly = new PolygonBuilderEx(p);
            poly.AddParts(p2.Parts);
            return poly.ToGeometry();
        }
    }
}
