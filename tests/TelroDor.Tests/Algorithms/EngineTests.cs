using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SoldeVik.Algorithms.Core;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Utilities;
using Xunit;
using static TelroDor.Tests.Algorithms.WrapperTests;

namespace TelroDor.Tests.Algorithms
{
    /// <summary>
    /// The engine's other algorithms, through the older wrappers of 003 or, where only 005/006
    /// hold a wrapper, through Native with the records those wrappers write.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// Hands the records to the engine one at a time, each pinned until the next.
        /// </summary>
        private sealed class Feed
        {
            private readonly IEnumerator<byte[]> _records;
            private GCHandle _handle;

            public Feed(IEnumerable<byte[]> records)
            {
                _records = records.GetEnumerator();
                Next = NextRecord;
            }

            public Native.GetNextGeometryDelegate Next { get; }

            private IntPtr NextRecord()
            {
                if (_handle.IsAllocated)
                    _handle.Free();
                if (!_records.MoveNext())
                    return IntPtr.Zero;
                _handle = GCHandle.Alloc(_records.Current, GCHandleType.Pinned);
                return _handle.AddrOfPinnedObject();
            }
        }

        private static byte[] Bytes(params object[] values)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            foreach (var value in values)
            {
                switch (value)
                {
                    case long l: writer.Write(l); break;
                    case int i: writer.Write((long)i); break;
                    case double d: writer.Write(d); break;
                    case Polygon p: writer.Write(p); break;
                }
            }

            return stream.ToArray();
        }

        private static long Bits(double value) => BitConverter.DoubleToInt64Bits(value);

        private static Polygon Rectangle(double x0, double y0, double x1, double y1) => new Polygon(Pts(x0, y0, x0, y1, x1, y1, x1, y0, x0, y0));

        private static List<byte[]> Run(Solver solver, Algorithm algorithm, byte[] header, params byte[][] records)
        {
            var native = new Native((int)solver);
            var feed = new Feed(records);
            native.SetAccessor(algorithm, feed.Next);
            Assert.Equal(0, native.Preprocess(header, algorithm, p => true));
            var results = new List<byte[]>();
            for (byte[] result; (result = native.GetResultGeometry(algorithm, null)) != null;)
                results.Add(result);
            native.Finish();
            return results;
        }

        private static (long id, Polygon polygon) IdAndPolygon(byte[] record)
        {
            var reader = new BinaryReader(new MemoryStream(record));
            return (reader.ReadInt64(), reader.ReadPolygon());
        }

        [Fact]
        public void TriangulationFindsTheTriangleAroundAPoint()
        {
            var builder = new TriangulationBuilder(Solver.ConcaveHull);
            var feed = new Feed(new[] { Bytes(1, 1, 0.0, 0.0), Bytes(1, 2, 4.0, 0.0, 0.0, 4.0) });
            builder.SetAccessor(Algorithm.DelaunayTriangulate, feed.Next);
            Assert.Equal(0, builder.Preprocess(Bytes(1, 8, Bits(0), Bits(0), Bits(4), Bits(4)), Algorithm.DelaunayTriangulate, null));
            Assert.Equal(new long[] { 0, 1, 2 }, builder.GetResultTriangle(1, 1, Algorithm.DelaunayTriangulate, null).Select(v => v.Id).OrderBy(id => id));
            Assert.Contains(builder.GetResultTriangle(9, 9, Algorithm.DelaunayTriangulate, null), v => v.Id < 0);
            builder.Finish();
        }

        [Theory]
        [InlineData(2L, 0.0, 1, 20.0)] // relative cut-off 0: the longest edge itself, the convex hull of all
        [InlineData(1L | 2L, 3.0, 2, 4.0)] // absolute cut-off with clusters: one hull per square
        public void ConcaveHullCoversThePoints(long flags, double cutOff, int count, double area)
        {
            var header = Bytes(1, 1, Bits(cutOff), flags, 0, 0, 0, 0, 0, 0, 0);
            var hulls = Run(Solver.ConcaveHull, Algorithm.ConcaveHull, header,
                Bytes(1, 5, 0.0, 0.0, 2.0, 0.0, 2.0, 2.0, 0.0, 2.0, 1.0, 1.0), Bytes(1, 4, 8.0, 0.0, 10.0, 0.0, 10.0, 2.0, 8.0, 2.0))
                .Select(Polygon.FromBytes).ToList();
            Assert.Equal(count, hulls.Count);
            Assert.All(hulls, hull => Assert.Equal(area, hull.GetArea(), 9));
        }

        [Fact]
        public void ConvexHullEnclosesAllPoints()
        {
            var hull = Run(Solver.ConcaveHull, Algorithm.ConvexHull, Bytes(1, 1, 0), Bytes(3, 0.0, 0.0, 1.0, 1.0, 0.5, 0.5), Bytes(2, 1.0, 0.0, 0.0, 1.0));
            Assert.Equal(1, Polygon.FromBytes(hull.Single()).GetArea(), 9);
        }

        [Fact]
        public void ThiessenCellsStayInsideTheConstraint()
        {
            var header = Bytes(1, 8, Bits(0), Bits(0), Bits(2), Bits(2), 1, 8, 0.0, 0.0, 0.0, 2.0, 0.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 0.0, 2.0, 0.0, 0.0, 0.0);
            var cells = Run(Solver.ConcaveHull, Algorithm.Thiessen, header, Bytes(7, 0.5, 1.0), Bytes(9, 1.5, 1.0), Bytes(11, 5.0, 5.0)).Select(IdAndPolygon).ToList();
            Assert.Equal(new long[] { 7, 9 }, cells.Select(c => c.id));
            Assert.All(cells, c => Assert.Equal(2, c.polygon.GetArea(), 9));
        }

        [Fact]
        public void GridFromPointsFillsEachCell()
        {
            var header = Bytes(1, 1, 3, 2, 4, 1, 8L | 32L, Bits(0), Bits(0), Bits(4), Bits(1)); // the plane through the points
            var records = new[] { Bytes(0.5, 0.5, 0.0), Bytes(3.5, 0.5, 10.0), Bytes(2.0, 5.0, 5.0) };
            var reader = new BinaryReader(new MemoryStream(Run(Solver.GridFromPoints, Algorithm.GridFromPoints, header, records).Single()));
            var tile = reader.ReadRasterTile();
            Assert.Equal((4, 1, 0, 0), (tile.Width, tile.Height, tile.X, tile.Y));
            Assert.Equal(0, tile.Pixels[0, 0], 4);
            Assert.Equal(10, tile.Pixels[0, 3], 4);
            Assert.Equal(10, tile.Pixels[0, 1] + tile.Pixels[0, 2], 4);
            Assert.Equal(10 / 3.0, tile.Pixels[0, 1], 4);
        }

        [Theory]
        [InlineData(4.0, new double[] { 0, 0, 0, 2, 2, 2, 2, 3, 10, 3, 10, -1, 2, -1, 2, 0, 0, 0 })] // 2 wide, then stepping out to 4: no centre line into the step's corners
        public void PolygonWidthQueryGivesTheDistanceToTheBoundary(double max, double[] ring)
        {
            var polygon = Bytes(1, 0, 0, new Polygon(Pts(ring)));
            var reader = new BinaryReader(new MemoryStream(new Native((int)Solver.Polygon2CenterLines).GetQueryResult(Algorithm.MinMaxPolygonWidth, polygon, null)));
            var counts = Enumerable.Range(0, (int)reader.ReadInt64()).Select(i => reader.ReadInt64()).ToList();
            var widths = Enumerable.Range(0, (int)counts.Sum()).Select(i => (reader.ReadPoint(), reader.ReadDouble())).ToList();
            Assert.Equal(1, widths.Min(w => w.Item2), 0.01);
            Assert.Equal(max / 2, widths.Max(w => w.Item2), 0.01);
        }

        private static Dictionary<int, double> SplitAreas(long flags, params byte[][] records)
        {
            var split = new SplitOverlappingPolygons();
            var feed = new Feed(records);
            split.SetAccessor(feed.Next);
            Assert.Equal(0, split.Preprocess(Bytes(1, flags, 0, 0), null));
            var areas = new Dictionary<int, double>();
            for (IXTGeometry g; (g = split.GetResultGeometry(typeof(GeometryWrapper), null, out var oid)) != null;)
                areas[oid] = g.GetGeometry<Polygon>().GetArea();
            split.Finish();
            return areas;
        }

        [Theory]
        [InlineData(0L, 8.0)] // the overlap of the first two is divided, not counted twice
        [InlineData(1L, 9.0)] // FillHoles: the hole in the middle is shared out as well
        public void SplitOverlappingPolygonsDividesOverlapsAndHoles(long flags, double total)
        {
            var areas = SplitAreas(flags, Bytes(5, Rectangle(0, 0, 3, 1)), Bytes(6, Rectangle(0, 0, 1, 3)), Bytes(7, Rectangle(1, 2, 3, 3)), Bytes(8, Rectangle(2, 1, 3, 2)));
            Assert.Equal(new[] { 5, 6, 7, 8 }, areas.Keys);
            Assert.Equal(total, areas.Values.Sum(), 6);
        }

        [Fact]
        public void SplitOverlappingPolygonsKeepsEveryPieceOfAPolygon()
        {
            // A plus sign: each bar keeps its two arms (4.5 each) and the two quarters of the centre square beside them, 9.5 in two pieces.
            var areas = SplitAreas(0, Bytes(1, Rectangle(-5, -0.5, 5, 0.5)), Bytes(2, Rectangle(-0.5, -5, 0.5, 5)));
            Assert.Equal(new[] { 9.5, 9.5 }, areas.Values.Select(a => Math.Round(a, 3)));
        }

        [Fact]
        public void Polylines2PolygonsBuildsFacesWithHoles()
        {
            var lines = new[] { Pts(0, 0, 0, 4, 4, 4, 4, 0, 0, 0), Pts(1, 1, 1, 3, 3, 3, 3, 1, 1, 1) }
                .Select(p => Bytes().Concat(BitConverter.GetBytes(1)).Concat(BitConverter.GetBytes(p.Length)).Concat(p.SelectMany(q => Bytes(q.X, q.Y))).ToArray());
            var polygons = new Polylines2Polygons();
            var feed = new Feed(lines);
            polygons.SetAccessor(feed.Next);
            Assert.Equal(0, polygons.Preprocess(Bytes(1, 0.0, 0.0, 0.0, 0.0, 0.0, 4.0, 4.0).Concat(BitConverter.GetBytes(2)).ToArray(), null));
            var areas = new List<double>();
            for (IXTGeometry g; (g = polygons.GetResultGeometry(typeof(GeometryWrapper), null)) != null;)
                areas.Add(g.GetGeometry<Polygon>().GetArea());
            polygons.Finish();
            Assert.Equal(new[] { 4.0, 12.0 }, areas.OrderBy(a => a));
        }

        [Fact]
        public void PreprocessReturnsANegativeCodeOnBadInput()
        {
            Assert.Equal(-1, new Native((int)Solver.ConcaveHull).Preprocess(new byte[3], Algorithm.MST, null));
        }
    }
}
