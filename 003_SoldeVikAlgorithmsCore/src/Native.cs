/*
 * The algorithm engine that every wrapper drives, in managed code. The constructor takes the
 * solver; SetAccessor gives the delegate through which Preprocess pulls the input records (each a
 * pinned buffer, valid until the next call, IntPtr.Zero at the end); Preprocess reads the header,
 * computes and queues the result records, which GetResultGeometry hands back one per call (null
 * at the end). GetQueryResult answers a query (the triangle that holds a point) or a one-shot
 * call whose buffer holds the header and the geometry. The progressor is called as the work goes;
 * when it returns false the call stops with -1. All values are little-endian; doubles in headers
 * travel as their Int64 bits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetTopologySuite.Geometries;
using Geom = NetTopologySuite.Geometries.Geometry;

namespace SoldeVik.Algorithms.Core
{
    public sealed partial class Native
    {
        public delegate IntPtr GetNextGeometryDelegate();

        public delegate bool ProgressorHandler(int percents);

        private const int Failed = -1;
        private static readonly GeometryFactory F = new NetTopologySuite.NtsGeometryServices(GeometryOverlay.NG).CreateGeometryFactory();
        private readonly Solver _solver;
        private readonly Queue<byte[]> _results = new Queue<byte[]>();
        private GetNextGeometryDelegate _next;
        private ProgressorHandler _progressor;

        public Native(int solver)
        {
            _solver = (Solver)solver;
        }

        public void SetAccessor(Algorithm algorithm, GetNextGeometryDelegate getNextGeometryDelegate)
        {
            _next = getNextGeometryDelegate;
        }

        /// <summary>
        /// Reads the header and the input records and computes the results: 0 on success, -1 on
        /// failure or cancellation.
        /// </summary>
        public int Preprocess(byte[] header, Algorithm algorithm, ProgressorHandler progressor)
        {
            _results.Clear();
            return Run(progressor, () =>
            {
                var h = new BinaryReader(new MemoryStream(header));
                h.ReadInt64(); // version
                switch (_solver)
                {
                    case Solver.ConcaveHull:
                        PreprocessDelaunayFamily(h, algorithm);
                        break;
                    case Solver.DivideOverlappingAreas:
                        DivideOverlappingAreas(h);
                        break;
                    case Solver.Polylines2Polygons:
                        PolygonsFromPolylines(h);
                        break;
                    case Solver.GridFromPoints:
                        GridFromPoints(h);
                        break;
                    case Solver.OutsideCenterLines:
                        OutsideCenterLines(h);
                        break;
                    case Solver.LKH:
                        Tour(h);
                        break;
                    case Solver.SplitToComponents:
                        Components(h);
                        break;
                }

                return 0;
            });
        }

        public byte[] GetResultGeometry(Algorithm algorithm, ProgressorHandler progressor)
        {
            return _results.Count > 0 ? _results.Dequeue() : null;
        }

        /// <summary>
        /// A query on the triangulation that Preprocess built, or a one-shot run of the centre-line
        /// solver on a buffer holding the header and one polygon.
        /// </summary>
        public byte[] GetQueryResult(Algorithm algorithm, byte[] query, ProgressorHandler progressor)
        {
            byte[] result = null;
            var code = Run(progressor, () =>
            {
                var r = new BinaryReader(new MemoryStream(query));
                if (_solver == Solver.ConcaveHull)
                    result = FindTriangle(r);
                else if (_solver == Solver.Polygon2CenterLines)
                    result = CenterLinesOf(r, algorithm == Algorithm.MinMaxPolygonWidth);
                return 0;
            });
            return code == 0 ? result : null;
        }

        public void Finish()
        {
            _results.Clear();
            _triangulation = null;
            _next = null;
        }

        private int Run(ProgressorHandler progressor, Func<int> work)
        {
            _progressor = progressor;
            try
            {
                var code = work();
                Progress(100);
                return code;
            }
            catch (Exception)
            {
                _results.Clear();
                return Failed;
            }
        }

        /// <summary>
        /// Reports progress; stops the run when the progressor asks to cancel.
        /// </summary>
        private void Progress(int percents)
        {
            if (_progressor != null && !_progressor(percents))
                throw new OperationCanceledException();
        }

        /// <summary>
        /// Pulls the input records through the accessor, one reader per record.
        /// </summary>
        private IEnumerable<BinaryReader> Records()
        {
            IntPtr pointer;
            while (_next != null && (pointer = _next()) != IntPtr.Zero)
            {
                Progress(0);
                yield return Open(pointer);
            }
        }

        private static unsafe BinaryReader Open(IntPtr pointer)
        {
            return new BinaryReader(new UnmanagedMemoryStream((byte*)pointer, int.MaxValue));
        }

        private void Emit(Action<BinaryWriter> write)
        {
            _results.Enqueue(ToBytes(write));
        }

        private static byte[] ToBytes(Action<BinaryWriter> write)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                write(writer);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static double ReadBits(BinaryReader r)
        {
            return BitConverter.Int64BitsToDouble(r.ReadInt64());
        }

        private static Coordinate ReadXY(BinaryReader r)
        {
            return new Coordinate(r.ReadDouble(), r.ReadDouble());
        }

        private static Envelope ReadExtent(BinaryReader r)
        {
            double xMin = ReadBits(r), yMin = ReadBits(r), xMax = ReadBits(r), yMax = ReadBits(r);
            return new Envelope(xMin, xMax, yMin, yMax);
        }

        /// <summary>
        /// Reads Int64 part count, the signed Int64 point count of each part, then the points.
        /// </summary>
        private static List<Coordinate[]> ReadParts(BinaryReader r)
        {
            var sizes = new long[r.ReadInt64()];
            for (var i = 0; i < sizes.Length; i++)
                sizes[i] = Math.Abs(r.ReadInt64());
            return sizes.Select(n => Enumerable.Range(0, (int)n).Select(i => ReadXY(r)).ToArray()).ToList();
        }

        /// <summary>
        /// The area inside an odd number of the rings: outer rings and holes in any order.
        /// </summary>
        private static Geom ToArea(IEnumerable<Coordinate[]> rings)
        {
            Geom area = F.CreatePolygon();
            foreach (var ring in rings.Where(ring => ring.Length >= 3))
            {
                var closed = ring[0].Equals2D(ring[ring.Length - 1]) ? ring : ring.Append(ring[0]).ToArray();
                if (closed.Length >= 4)
                    area = area.SymmetricDifference(F.CreatePolygon(closed).Buffer(0));
            }

            return area;
        }

        private static IEnumerable<Polygon> PolygonsOf(Geom geometry)
        {
            return Enumerable.Range(0, geometry.NumGeometries).Select(geometry.GetGeometryN).OfType<Polygon>().Where(p => !p.IsEmpty);
        }

        private static IEnumerable<Coordinate[]> PartsOf(Geom geometry)
        {
            return Enumerable.Range(0, geometry.NumGeometries).Select(i => geometry.GetGeometryN(i).Coordinates).Where(c => c.Length > 0);
        }

        private static Coordinate[] Oriented(LineString ring, bool counterClockwise)
        {
            var points = ring.Coordinates;
            return NetTopologySuite.Algorithm.Orientation.IsCCW(points) == counterClockwise ? points : points.Reverse().ToArray();
        }

        /// <summary>
        /// Writes parts: Int64 count, the Int64 point count of each part, then the points.
        /// </summary>
        private static void WriteParts(BinaryWriter w, IList<Coordinate[]> parts, IList<long> counts)
        {
            w.Write((long)parts.Count);
            foreach (var count in counts)
                w.Write(count);
            foreach (var c in parts.SelectMany(part => part))
            {
                w.Write(c.X);
                w.Write(c.Y);
            }
        }

        private static void WriteLines(BinaryWriter w, IList<Coordinate[]> lines)
        {
            WriteParts(w, lines, lines.Select(line => (long)line.Length).ToList());
        }

        /// <summary>
        /// An area's rings: outer rings anticlockwise with positive counts, holes clockwise with
        /// negative counts (the readers turn them round).
        /// </summary>
        private static void WriteArea(BinaryWriter w, Geom area)
        {
            var rings = new List<Coordinate[]>();
            var counts = new List<long>();
            foreach (var polygon in PolygonsOf(area))
            {
                rings.Add(Oriented(polygon.Shell, true));
                counts.Add(rings[rings.Count - 1].Length);
                foreach (var hole in polygon.Holes)
                {
                    rings.Add(Oriented(hole, false));
                    counts.Add(-rings[rings.Count - 1].Length);
                }
            }

            WriteParts(w, rings, counts);
        }

        /// <summary>
        /// Union-find over n items linked in pairs: each item's group, numbered in order of first appearance.
        /// </summary>
        private static int[] Groups(int n, IEnumerable<(int a, int b)> links)
        {
            var parent = Enumerable.Range(0, n).ToArray();
            foreach (var (a, b) in links)
                parent[Root(parent, a)] = Root(parent, b);
            var numbers = new Dictionary<int, int>();
            return Enumerable.Range(0, n).Select(i => numbers.TryGetValue(Root(parent, i), out var g) ? g : numbers[Root(parent, i)] = numbers.Count).ToArray();
        }

        private static int Root(int[] parent, int i)
        {
            while (parent[i] != i)
                i = parent[i] = parent[parent[i]];
            return i;
        }
    }
}
