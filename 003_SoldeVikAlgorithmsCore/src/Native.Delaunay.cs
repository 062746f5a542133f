/*
 * The Delaunay engine (solver 0): triangulation and its find-triangle query, convex and concave
 * hulls, minimum spanning tree, point clusters, Thiessen cells within a constraining polygon and
 * multiplicatively weighted Thiessen cells.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Algorithm.Hull;
using NetTopologySuite.Algorithm.Locate;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;
using NetTopologySuite.Triangulate.QuadEdge;
using Geom = NetTopologySuite.Geometries.Geometry;

namespace SoldeVik.Algorithms.Core
{
    public sealed partial class Native
    {
        private QuadEdgeSubdivision _triangulation;
        private Dictionary<Coordinate, long> _vertexIds;

        private void PreprocessDelaunayFamily(BinaryReader h, Algorithm algorithm)
        {
            switch (algorithm)
            {
                case Algorithm.ConcaveHull:
                    ConcaveHull(h);
                    break;
                case Algorithm.ConvexHull:
                    ConvexHull();
                    break;
                case Algorithm.MST:
                    SpanningTree();
                    break;
                case Algorithm.Clusters:
                    Clusters(ReadBits(h));
                    break;
                case Algorithm.Thiessen:
                    Thiessen(h);
                    break;
                case Algorithm.WeightedThiessen:
                    WeightedThiessen(h);
                    break;
                default:
                    Triangulate();
                    break;
            }
        }

        /// <summary>
        /// Input: geometries as parts and points. Each vertex keeps its 0-based place in the input.
        /// </summary>
        private void Triangulate()
        {
            _vertexIds = new Dictionary<Coordinate, long>();
            long id = 0;
            foreach (var c in Records().SelectMany(r => ReadParts(r).SelectMany(part => part)))
                _vertexIds.TryAdd(c, id++);
            _triangulation = _vertexIds.Count > 0 ? Subdivision(_vertexIds.Keys.ToList()) : null;
        }

        /// <summary>
        /// Query {Int64 0, X, Y}: the three vertices (Int64 id, X, Y) of the triangle holding the
        /// point; id -1 for a vertex of the frame around the input.
        /// </summary>
        private byte[] FindTriangle(BinaryReader r)
        {
            r.ReadInt64();
            var triangle = _triangulation == null ? null : TriangleAt(_triangulation, ReadXY(r));
            if (triangle == null)
                return null;
            return ToBytes(w =>
            {
                foreach (var vertex in triangle)
                {
                    w.Write(_vertexIds.TryGetValue(vertex.Coordinate, out var id) ? id : -1L);
                    w.Write(vertex.Coordinate.X);
                    w.Write(vertex.Coordinate.Y);
                }
            });
        }

        private static QuadEdgeSubdivision Subdivision(ICollection<Coordinate> sites)
        {
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(sites);
            return builder.GetSubdivision();
        }

        /// <summary>
        /// The vertices of the triangle (frame triangles included) that holds p.
        /// </summary>
        private static Vertex[] TriangleAt(QuadEdgeSubdivision subdivision, Coordinate p)
        {
            var edge = subdivision.Locate(p);
            if (edge == null)
                return null;
            if (Orientation.Index(edge.Orig.Coordinate, edge.Dest.Coordinate, p) == OrientationIndex.Clockwise)
                edge = edge.Sym;
            return new[] { edge.Orig, edge.Dest, edge.LNext.Dest };
        }

        private List<Coordinate> ReadPoints()
        {
            return Records().Select(ReadXY).ToList();
        }

        /// <summary>
        /// Input: points. Result: the tree's edges as two-point parts.
        /// </summary>
        private void SpanningTree()
        {
            var sites = ReadPoints().Distinct().ToList();
            var tree = SpanningTree(DelaunayEdges(sites), sites.Count);
            if (tree.Count > 0)
                Emit(w => WriteLines(w, tree.Select(e => new[] { sites[e.a], sites[e.b] }).ToList()));
        }

        /// <summary>
        /// Input: points. Result: Int32 count, then each point's Int32 cluster id. The spanning tree
        /// is cut at the edges longer than mean + flexibility × standard deviation of its lengths.
        /// </summary>
        private void Clusters(double flexibility)
        {
            var points = ReadPoints();
            var sites = points.Distinct().ToList();
            var groups = Clusters(sites, flexibility);
            var index = sites.Select((c, i) => (c, i)).ToDictionary(t => t.c, t => t.i);
            Emit(w =>
            {
                w.Write(points.Count);
                foreach (var p in points)
                    w.Write(groups[index[p]]);
            });
        }

        private static int[] Clusters(IList<Coordinate> sites, double flexibility)
        {
            var tree = SpanningTree(DelaunayEdges(sites), sites.Count);
            if (tree.Count == 0)
                return new int[sites.Count];
            var mean = tree.Average(e => e.length);
            var deviation = Math.Sqrt(tree.Average(e => (e.length - mean) * (e.length - mean)));
            // Lengths that differ by rounding alone (evenly spaced points) are not cut apart.
            return Groups(sites.Count, tree.Where(e => e.length <= (mean + flexibility * deviation) * (1 + 1e-9)).Select(e => (e.a, e.b)));
        }

        /// <summary>
        /// The edges of the Delaunay triangulation of distinct sites, as site indexes.
        /// </summary>
        private static List<(int a, int b, double length)> DelaunayEdges(IList<Coordinate> sites)
        {
            if (sites.Count < 2)
                return new List<(int, int, double)>();
            var index = sites.Select((c, i) => (c, i)).ToDictionary(t => t.c, t => t.i);
            var builder = new DelaunayTriangulationBuilder();
            builder.SetSites(sites);
            return builder.GetEdges(F).Geometries.Cast<LineString>()
                .Select(l => (index[l.GetCoordinateN(0)], index[l.GetCoordinateN(1)], l.Length)).ToList();
        }

        /// <summary>
        /// Kruskal: the shortest edges that join n items into one tree.
        /// </summary>
        private static List<(int a, int b, double length)> SpanningTree(IEnumerable<(int a, int b, double length)> edges, int n)
        {
            var parent = Enumerable.Range(0, n).ToArray();
            var tree = new List<(int a, int b, double length)>();
            foreach (var edge in edges.OrderBy(e => e.length))
            {
                int ra = Root(parent, edge.a), rb = Root(parent, edge.b);
                if (ra == rb)
                    continue;
                parent[ra] = rb;
                tree.Add(edge);
            }

            return tree;
        }

        /// <summary>
        /// Header: type, cut-off, flags: the cut-off mode in the low bits (1 absolute: the alpha length;
        /// else relative, 2: alpha = the longest Delaunay edge × 10^-cut-off, each step of 1 a factor 10),
        /// 2 clusters allowed (told apart from the relative mode only with the absolute one), 4 holes
        /// allowed, ... Input: geometries as parts. Result: one polygon per cluster (all points form one
        /// cluster unless clusters are allowed).
        /// </summary>
        private void ConcaveHull(BinaryReader h)
        {
            h.ReadInt64();
            var cutOff = ReadBits(h);
            var flags = h.ReadInt64();
            var sites = Records().SelectMany(r => ReadParts(r).SelectMany(part => part)).Distinct().ToList();
            var edges = DelaunayEdges(sites);
            if (edges.Count == 0)
                return;
            var length = (flags & 1) != 0 ? cutOff : Math.Pow(10, -cutOff) * edges.Max(e => e.length);
            var groups = (flags & 3) == 3
                ? Groups(sites.Count, SpanningTree(edges, sites.Count).Where(e => e.length <= length).Select(e => (e.a, e.b)))
                : new int[sites.Count];
            foreach (var group in sites.Select((c, i) => (c, g: groups[i])).GroupBy(t => t.g))
            {
                Progress(0);
                var hull = NetTopologySuite.Algorithm.Hull.ConcaveHull.ConcaveHullByLength(
                    F.CreateMultiPointFromCoords(group.Select(t => t.c).ToArray()), length, (flags & 4) != 0);
                if (hull is Polygon && !hull.IsEmpty)
                    Emit(w => WriteArea(w, hull));
            }
        }

        /// <summary>
        /// Input: Int64 point count and the points of each geometry. Result: the hull polygon of all.
        /// </summary>
        private void ConvexHull()
        {
            var points = Records().SelectMany(r => Enumerable.Range(0, (int)r.ReadInt64()).Select(i => ReadXY(r)).ToList()).ToArray();
            var hull = F.CreateMultiPointFromCoords(points).ConvexHull();
            if (hull is Polygon)
                Emit(w => WriteArea(w, hull));
        }

        /// <summary>
        /// Header: flags, extent, then the constraining polygon: part count, each part's size
        /// (2 × segments), its segments as start and end points. Input: Int64 id and a point.
        /// Result: Int64 id and the cell of each point inside the polygon, clipped to it.
        /// </summary>
        private void Thiessen(BinaryReader h)
        {
            h.ReadInt64();
            var extent = ReadExtent(h);
            var segmentCounts = Enumerable.Range(0, (int)h.ReadInt64()).Select(i => (int)Math.Abs(h.ReadInt64()) / 2).ToList();
            var rings = segmentCounts.Select(n => Enumerable.Range(0, n).SelectMany(i => new[] { ReadXY(h), ReadXY(h) })
                .Where((c, i) => i % 2 == 0 || i == 2 * n - 1).ToArray()).ToList();
            var constraint = rings.Count > 0 ? ToArea(rings) : F.ToGeometry(extent);
            var locator = new IndexedPointInAreaLocator(constraint);
            var sites = new Dictionary<Coordinate, long>();
            foreach (var r in Records())
            {
                var id = r.ReadInt64();
                var c = ReadXY(r);
                if (locator.Locate(c) != Location.Exterior)
                    sites.TryAdd(c, id);
            }

            var cells = VoronoiCells(sites.Keys.ToList(), constraint.EnvelopeInternal);
            foreach (var site in sites)
            {
                var cell = cells[site.Key].Intersection(constraint);
                Emit(w =>
                {
                    w.Write(site.Value);
                    WriteArea(w, cell);
                });
            }
        }

        /// <summary>
        /// The Voronoi cell of each distinct site, clipped to the envelope.
        /// </summary>
        private static Dictionary<Coordinate, Geom> VoronoiCells(IList<Coordinate> sites, Envelope clip)
        {
            if (sites.Count < 2)
                return sites.ToDictionary(c => c, c => F.ToGeometry(clip));
            var frame = F.ToGeometry(clip);
            return Subdivision(sites).GetVoronoiCellPolygons(F)
                .ToDictionary(g => (Coordinate)g.UserData, g => (g.IsValid ? g : g.Buffer(0)).Intersection(frame));
        }

        /// <summary>
        /// Header: flags, extent, point count, tolerance (the largest gap allowed between an arc and
        /// its chords). Input: Int64 id, Int64 1, a point, its weight. Result: Int64 id and the cell
        /// of the points x with |x - p| / weight(p) no larger than for any other point.
        /// </summary>
        private void WeightedThiessen(BinaryReader h)
        {
            h.ReadInt64();
            var frame = F.ToGeometry(ReadExtent(h));
            h.ReadInt64();
            var tolerance = ReadBits(h);
            var sites = Records().Select(r => (id: r.ReadInt64(), one: r.ReadInt64(), c: ReadXY(r), weight: r.ReadDouble())).ToList();
            var size = frame.EnvelopeInternal.Diameter;
            for (var i = 0; i < sites.Count; i++)
            {
                Progress(100 * i / sites.Count);
                Geom cell = frame;
                var (s, ws) = (sites[i].c, sites[i].weight);
                foreach (var (o, wo) in sites.Where((t, j) => j != i).Select(t => (t.c, t.weight)))
                {
                    var k = ws / wo;
                    if (s.Equals2D(o))
                    {
                        cell = k < 1 ? F.CreatePolygon() : cell;
                    }
                    else if (Math.Abs(k - 1) < 1e-12)
                    {
                        cell = cell.Intersection(HalfPlane(s, o, size + s.Distance(frame.Centroid.Coordinate) + s.Distance(o)));
                    }
                    else
                    {
                        // The Apollonius circle |x - s| = k |x - o|: s's side is the disk when k < 1.
                        var center = new Coordinate((s.X - k * k * o.X) / (1 - k * k), (s.Y - k * k * o.Y) / (1 - k * k));
                        var radius = k * s.Distance(o) / Math.Abs(1 - k * k);
                        var segments = tolerance > 0 && tolerance < radius ? (int)Math.Ceiling(Math.PI / (4 * Math.Acos(1 - tolerance / radius))) : 16;
                        var disk = F.CreatePoint(center).Buffer(radius, Math.Min(Math.Max(segments, 4), 256));
                        cell = k < 1 ? cell.Intersection(disk) : cell.Difference(disk);
                    }
                }

                var id = sites[i].id;
                Emit(w =>
                {
                    w.Write(id);
                    WriteArea(w, cell);
                });
            }
        }

        /// <summary>
        /// A square of side 2 × size on a's side of the bisector of a and b.
        /// </summary>
        private static Geom HalfPlane(Coordinate a, Coordinate b, double size)
        {
            var length = a.Distance(b);
            double dx = (b.X - a.X) / length * 2 * size, dy = (b.Y - a.Y) / length * 2 * size;
            double mx = (a.X + b.X) / 2, my = (a.Y + b.Y) / 2;
            return F.CreatePolygon(new[]
            {
                new Coordinate(mx - dy, my + dx), new Coordinate(mx - dy - dx, my + dx - dy), new Coordinate(mx + dy - dx, my - dx - dy),
                new Coordinate(mx + dy, my - dx), new Coordinate(mx - dy, my + dx)
            });
        }
    }
}
