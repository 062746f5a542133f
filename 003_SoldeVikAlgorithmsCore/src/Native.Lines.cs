/*
 * Line work: connected components of polyline parts (solver 7), polygons from polylines
 * (solver 3), centre lines and widths of a polygon (solver 2) and centre lines of the gaps
 * between polygons (solver 5). Centre lines are the Voronoi edges between points sampled along
 * the boundaries, kept where the two points lie on different, non-adjacent edges (or polygons).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Algorithm.Locate;
using NetTopologySuite.Geometries;
using NetTopologySuite.Index.Strtree;
using NetTopologySuite.Operation.Distance;
using NetTopologySuite.Operation.Linemerge;
using NetTopologySuite.Operation.Overlay.Snap;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Triangulate;
using Geom = NetTopologySuite.Geometries.Geometry;

namespace SoldeVik.Algorithms.Core
{
    public sealed partial class Native
    {
        /// <summary>
        /// Header: version and one polyline (parts). Result: Int64 component index of each part;
        /// parts that touch share a component.
        /// </summary>
        private void Components(BinaryReader h)
        {
            var parts = ReadParts(h).Select(p => p.Length > 1 ? (Geom)F.CreateLineString(p) : F.CreatePoint(p.FirstOrDefault())).ToList();
            var index = new STRtree<int>();
            for (var i = 0; i < parts.Count; i++)
                index.Insert(parts[i].EnvelopeInternal, i);
            var links = Enumerable.Range(0, parts.Count)
                .SelectMany(i => index.Query(parts[i].EnvelopeInternal).Where(j => j > i && parts[i].Intersects(parts[j])).Select(j => (i, j)));
            var groups = Groups(parts.Count, links.ToList());
            Emit(w =>
            {
                foreach (var group in groups)
                    w.Write((long)group);
            });
        }

        /// <summary>
        /// Header: doubles tolerance, default tolerance, cell size, extent; Int32 segment count.
        /// Input: Int32 closed, Int32 point count, points. The lines are snapped within the
        /// tolerance and noded; each face they close becomes one result: Int64 count and points of
        /// the outer ring (clockwise), Int64 hole count, Int64 count of the rings that follow, then
        /// each hole (Int64 count, points).
        /// </summary>
        private void PolygonsFromPolylines(BinaryReader h)
        {
            var tolerance = h.ReadDouble();
            var defaultTolerance = h.ReadDouble();
            var lines = Records().Select(r =>
            {
                r.ReadInt32();
                return Enumerable.Range(0, r.ReadInt32()).Select(i => ReadXY(r)).ToArray();
            }).Where(p => p.Length > 1).Select(p => (Geom)F.CreateLineString(p)).ToList();
            Geom all = F.BuildGeometry(lines);
            var snap = tolerance > 0 ? tolerance : defaultTolerance;
            if (snap > 0)
                all = GeometrySnapper.SnapToSelf(all, snap, false);
            var polygonizer = new Polygonizer();
            polygonizer.Add(all.Union());
            foreach (var polygon in polygonizer.GetPolygons().Cast<Polygon>())
            {
                Emit(w =>
                {
                    var shell = Oriented(polygon.Shell, false);
                    w.Write((long)shell.Length);
                    WritePoints(w, shell);
                    w.Write((long)polygon.Holes.Length);
                    w.Write((long)polygon.Holes.Length);
                    foreach (var hole in polygon.Holes.Select(hole => Oriented(hole, true)))
                    {
                        w.Write((long)hole.Length);
                        WritePoints(w, hole);
                    }
                });
            }
        }

        private static void WritePoints(BinaryWriter w, IEnumerable<Coordinate> points)
        {
            foreach (var c in points)
            {
                w.Write(c.X);
                w.Write(c.Y);
            }
        }

        /// <summary>
        /// One-shot {1, 0, 0} and a polygon (parts). Result: its centre lines as polyline parts; or,
        /// for widths, Int64 line count, each line's Int64 point count, then per point X, Y and the
        /// distance to the boundary there (half the width).
        /// </summary>
        private byte[] CenterLinesOf(BinaryReader r, bool widths)
        {
            r.ReadInt64();
            r.ReadInt64();
            r.ReadInt64();
            var polygon = ToArea(ReadParts(r));
            var rings = PolygonsOf(polygon).SelectMany(p => p.Holes.Prepend(p.Shell)).Select(ring => ring.Coordinates).ToList();
            var spacing = Math.Min(Math.Sqrt(polygon.Area) / 50, polygon.Area / polygon.Length / 2);
            var sites = new List<(Coordinate c, int tag)>();
            var ringOfEdge = new List<(int first, int count)>();
            foreach (var ring in rings)
            {
                var first = ringOfEdge.Count;
                for (var k = 0; k + 1 < ring.Length; k++)
                {
                    sites.AddRange(Sample(ring[k], ring[k + 1], spacing).Select((c, i) => (c, 2 * ringOfEdge.Count + Math.Min(i, 1))));
                    ringOfEdge.Add((first, ring.Length - 1));
                }
            }

            // A tag is twice the edge index, plus one past the edge's corner: the corner lies on that edge and the one before.
            bool Adjacent(int a, int b)
            {
                var (first, count) = ringOfEdge[a / 2];
                var d = Math.Abs(a - b);
                return ringOfEdge[b / 2].first == first && Math.Min(d, 2 * count - d) <= 4 - a % 2 - b % 2;
            }

            var inside = new IndexedPointInAreaLocator(polygon);
            var lines = MergedLines(VoronoiEdges(sites)
                .Where(e => !Adjacent(e.ta, e.tb) && inside.Locate(e.p) == Location.Interior && inside.Locate(e.q) == Location.Interior));
            if (lines.Count == 0)
                return null;
            if (!widths)
                return ToBytes(w => WriteLines(w, lines));
            var boundary = new IndexedFacetDistance(polygon.Boundary);
            return ToBytes(w =>
            {
                w.Write((long)lines.Count);
                foreach (var line in lines)
                    w.Write((long)line.Length);
                foreach (var c in lines.SelectMany(line => line))
                {
                    w.Write(c.X);
                    w.Write(c.Y);
                    w.Write(boundary.Distance(F.CreatePoint(c)));
                }
            });
        }

        /// <summary>
        /// Header: min and max half-width, flags (8: the extent follows), extent. Input: polygons
        /// (parts). Result: one polyline per centre line of the gaps between polygons, within the
        /// extent, where its half-width lies within [min, max].
        /// </summary>
        private void OutsideCenterLines(BinaryReader h)
        {
            var min = ReadBits(h);
            var max = ReadBits(h);
            var extent = (h.ReadInt64() & 8) != 0 ? ReadExtent(h) : null;
            var polygons = Records().Select(r => ToArea(ReadParts(r))).ToList();
            var all = F.BuildGeometry(polygons).Union();
            if (extent == null)
            {
                extent = new Envelope(all.EnvelopeInternal);
                extent.ExpandBy(max);
            }

            var spacing = max > 0 ? Math.Min(max / 4, extent.Diameter / 200) : extent.Diameter / 200;
            var sites = polygons.SelectMany((p, i) => PolygonsOf(p).SelectMany(q => q.Holes.Prepend(q.Shell))
                .SelectMany(ring => RingSamples(ring.Coordinates, spacing)).Select(c => (c, i))).ToList();
            // The extent only bounds the lines: the diagram is closed by far corners, each farther from the extent than any sample.
            var frame = new Envelope(extent);
            frame.ExpandToInclude(all.EnvelopeInternal);
            frame.ExpandBy(frame.Diameter);
            sites.AddRange(F.ToGeometry(frame).Coordinates.Select(c => (c, -1)));
            var outside = new IndexedPointInAreaLocator(all);
            bool Free(Coordinate c) => outside.Locate(c) == Location.Exterior;
            // Each edge is cut where it crosses the extent's sides or the half-width passes min or max (circles about its site).
            var lines = MergedLines(VoronoiEdges(sites).Where(e => e.ta >= 0 && e.tb >= 0 && e.ta != e.tb && Free(e.p) && Free(e.q)).SelectMany(e =>
            {
                double dx = e.q.X - e.p.X, dy = e.q.Y - e.p.Y, ox = e.p.X - e.site.X, oy = e.p.Y - e.site.Y, a = dx * dx + dy * dy, b = ox * dx + oy * dy;
                var cuts = new[] { min, max }.SelectMany(r => new[] { -1, 1 }.Select(sign => (-b + sign * Math.Sqrt(b * b - a * (ox * ox + oy * oy - r * r))) / a))
                    .Concat(new[] { (extent.MinX - e.p.X) / dx, (extent.MaxX - e.p.X) / dx, (extent.MinY - e.p.Y) / dy, (extent.MaxY - e.p.Y) / dy })
                    .Where(t => t > 0 && t < 1).Append(0).Append(1).OrderBy(t => t).ToList();
                Coordinate At(double t) => t == 0 ? e.p : t == 1 ? e.q : new Coordinate(e.p.X + t * dx, e.p.Y + t * dy);
                return cuts.Zip(cuts.Skip(1), (t0, t1) => (p: At(t0), q: At(t1), middle: At((t0 + t1) / 2)))
                    .Where(piece => extent.Contains(piece.middle) && piece.middle.Distance(e.site) is var half && half >= min && half <= max)
                    .Select(piece => (piece.p, piece.q, e.ta, e.tb, e.site));
            }));
            // Circumcentres of co-circular sites differ by rounding alone: such vertices are one.
            var tolerance = frame.Diameter * 1e-12;
            foreach (var line in lines)
                Emit(w => WriteLines(w, new[] { line.Where((c, k) => k == 0 || c.Distance(line[k - 1]) > tolerance).ToArray() }));
        }

        private static IEnumerable<Coordinate> RingSamples(Coordinate[] ring, double spacing)
        {
            return Enumerable.Range(0, ring.Length - 1).SelectMany(k => Sample(ring[k], ring[k + 1], spacing));
        }

        /// <summary>
        /// Points spaced at most spacing apart from a (included) towards b (excluded).
        /// </summary>
        private static IEnumerable<Coordinate> Sample(Coordinate a, Coordinate b, double spacing)
        {
            var n = Math.Max(1, (int)Math.Ceiling(a.Distance(b) / spacing));
            return Enumerable.Range(0, n).Select(i => new Coordinate(a.X + (b.X - a.X) * i / n, a.Y + (b.Y - a.Y) * i / n));
        }

        /// <summary>
        /// The finite Voronoi edges (p, q) between tagged sites, with the tags of the two sites on
        /// either side and one of those sites. A site given twice keeps its first tag.
        /// </summary>
        private static IEnumerable<(Coordinate p, Coordinate q, int ta, int tb, Coordinate site)> VoronoiEdges(IEnumerable<(Coordinate c, int tag)> sites)
        {
            var tags = Tags(sites);
            if (tags.Count < 3)
                yield break;
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(tags.Keys.ToList());
            var centres = new Dictionary<(Coordinate, Coordinate), List<Coordinate>>();
            foreach (var t in builder.GetSubdivision().GetTriangleCoordinates(false))
            {
                var centre = Triangle.Circumcentre(t[0], t[1], t[2]);
                for (var k = 0; k < 3; k++)
                {
                    var key = t[k].CompareTo(t[k + 1]) < 0 ? (t[k], t[k + 1]) : (t[k + 1], t[k]);
                    if (!centres.TryGetValue(key, out var list))
                        centres[key] = list = new List<Coordinate>(2);
                    list.Add(centre);
                }
            }

            foreach (var pair in centres.Where(pair => pair.Value.Count == 2 && !pair.Value[0].Equals2D(pair.Value[1])))
                yield return (pair.Value[0], pair.Value[1], tags[pair.Key.Item1], tags[pair.Key.Item2], pair.Key.Item1);
        }

        private static Dictionary<Coordinate, int> Tags(IEnumerable<(Coordinate c, int tag)> sites)
        {
            var tags = new Dictionary<Coordinate, int>();
            foreach (var (c, tag) in sites)
                tags.TryAdd(c, tag);
            return tags;
        }

        private static List<Coordinate[]> MergedLines(IEnumerable<(Coordinate p, Coordinate q, int ta, int tb, Coordinate site)> edges)
        {
            var merger = new LineMerger();
            foreach (var e in edges)
                merger.Add(F.CreateLineString(new[] { e.p, e.q }));
            return merger.GetMergedLineStrings().Select(line => line.Coordinates).ToList();
        }
    }
}
