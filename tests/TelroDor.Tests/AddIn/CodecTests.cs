using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in's engine wrappers, as its workers drive them: geometries in, the engine's records read back.
    // In the add-in's geometries Polyline2 is the area (closed rings) and Polygon2 the line.
    public class CodecTests
    {
        private static MapPoint2 P(double x, double y) => new MapPoint2(x, y);

        private static Polyline2 Square(double x0, double y0, double x1, double y1) => new Polyline2(new[] { P(x0, y0), P(x0, y1), P(x1, y1), P(x1, y0) });

        private static double Area(Polyline2 area) => Math.Abs(area.PointParts.Sum(ring => ring.Skip(1).Select((p, i) => ring[i].X * p.Y - p.X * ring[i].Y).Sum() / 2));

        [Fact]
        public void Convex_hull_of_points_is_the_square_around_them()
        {
            using var hull = new GeometryResultSerializer();
            hull.SetGeometryType(GeometryKind.Point);
            hull.SetGeometries(new[] { P(0, 0), P(4, 0), P(2, 1), P(4, 4), P(0, 4) });

            Assert.True(hull.TryWrite());
            Assert.Equal(16, Area(hull.GetResult().Single()), 6);
        }

        [Fact]
        public void Concave_hull_of_an_L_of_grid_points_leaves_the_notch_out()
        {
            using var hull = new GeometryExporter2();
            hull.SetOptions(new ExportOptions5 { Scale = 1.2, Mode = SeekOrigin.Begin });
            hull.SetGeometries(Enumerable.Range(0, 25).Select(i => P(i % 5, i / 5)).Where(p => p.X <= 2 || p.Y <= 2).ToArray());

            Assert.True(hull.TryExport());
            Assert.Equal(12, Area(hull.GetResult().Single()), 6);
        }

        [Fact]
        public void Thiessen_cells_divide_the_constraining_polygon_between_the_points()
        {
            using var thiessen = new FeatureSerializer();
            thiessen.SetParameters(new Envelope3(0, 4, 0, 2));
            thiessen.SetFeatures(new List<GeometryRecord<MapPoint2>> { new(P(1, 1), 7), new(P(3, 1), 8) });

            Assert.Equal(0, thiessen.WriteFeature(Square(0, 0, 4, 2)));
            var cells = thiessen.GetResult().ToDictionary(c => c.Id, c => c.Geometry);
            Assert.Equal(new long[] { 7, 8 }, cells.Keys.OrderBy(id => id));
            Assert.Equal(4, Area(cells[7]), 6);
            Assert.True(cells[7].Points.All(p => p.X <= 2 + 1e-9));
        }

        [Fact]
        public void A_weighted_Thiessen_cell_is_the_disk_where_its_weighted_distance_is_least()
        {
            using var thiessen = new GeometryQueryOperation();
            thiessen.SetExtent(new Envelope3(-10, 10, -10, 10));
            thiessen.SetFeatures(new[] { new ScaledGeometryRecord<MapPoint2>(P(0, 0), 1, 1), new ScaledGeometryRecord<MapPoint2>(P(3, 0), 2, 2) });
            thiessen.Serialize();

            // |x - (0,0)| / 1 <= |x - (3,0)| / 2: the disk of centre (-1, 0) and radius 2.
            var cell = thiessen.GetResult().First();
            Assert.Equal(4 * Math.PI, Area(cell), 0.05);
            Assert.Equal(-3, cell.Points.Min(p => p.X), 2);
        }

        [Fact]
        public void Divide_overlapping_areas_shares_the_overlap_of_two_squares()
        {
            using var divide = new AlignmentJob(null);
            divide.SetOptions(new AlignmentOptions2());
            divide.SetItems(new[] { new GeometryRecord<Polyline2>(Square(0, 0, 4, 4), 1), new GeometryRecord<Polyline2>(Square(2, 0, 6, 4), 2) });
            divide.WriteOutput();

            var pieces = divide.GetResult().ToList();
            Assert.Equal(new long[] { 1, 2 }, pieces.Select(p => p.Id));
            Assert.All(pieces, p => Assert.Equal(12, Area(p.Geometry), 6));
        }

        [Fact]
        public void The_centre_line_of_a_long_rectangle_runs_down_its_middle()
        {
            using var centre = new SingleItemCodec();
            var lines = centre.Transcode(Square(0, 0, 10, 2));

            Assert.All(lines.Points, p => Assert.Equal(1, p.Y, 6));
            Assert.True(lines.Points.Max(p => p.X) - lines.Points.Min(p => p.X) >= 7);
        }

        [Fact]
        public void The_width_of_a_long_rectangle_along_its_centre_line_is_its_height()
        {
            using var width = new PolygonAligner3();
            var samples = width.Run(Square(0, 0, 10, 2)).ToList();

            Assert.NotEmpty(samples);
            Assert.All(samples, s => Assert.Equal(2, s.Weight, 0.01));
        }

        [Fact]
        public void Outside_centre_lines_run_down_the_gap_between_two_squares()
        {
            using var gaps = new GeometryJob();
            gaps.SetInput(new GeometryLocation { X = 0.5, Y = 1.5 });
            gaps.SetSource(new[] { Square(0, 0, 2, 2), Square(4, 0, 6, 2) });

            Assert.True(gaps.TryWrite());
            var line = gaps.GetResult().Single();
            Assert.All(line.Points, p => Assert.Equal(3, p.X, 6));
            Assert.True(line.Points.Min(p => p.Y) < 0 && line.Points.Max(p => p.Y) > 2);
        }

        [Fact]
        public void A_polygon_through_points_given_out_of_order_is_their_square()
        {
            using var ring = new MaskCodec();
            ring.SetFlags(new FlagState());
            ring.SetMask(4);
            ring.SetSource(new[] { P(0, 0), P(4, 4), P(4, 0), P(0, 4) });

            Assert.True(ring.TrySerialize());
            Assert.Equal(16, Area(ring.GetResult().Single()), 6);
        }

        [Fact]
        public void A_polyline_through_points_visits_them_in_order_along_the_line()
        {
            using var line = new AlignmentSerializer();
            line.SetOptions(new AlignmentFlags());
            line.SetSourceId(4);
            line.SetSource(new[] { P(0, 0), P(3, 0), P(1, 0), P(2, 0) });

            Assert.True(line.TrySerialize());
            Assert.Equal(new double[] { 0, 1, 2, 3 }, line.GetResult().Single().Points.Select(p => p.X));
        }

        [Fact]
        public void Polylines_that_close_a_square_make_one_polygon()
        {
            using var faces = new ViewStateCodec();
            faces.SetState(new ViewState { OriginX = 0.001, Reference = new Envelope3(0, 4, 0, 4), Code = 4 });
            faces.SetSource(new[] { new Polygon2(new[] { P(0, 0), P(4, 0), P(4, 4) }), new Polygon2(new[] { P(4, 4), P(0, 4), P(0, 0) }) });

            Assert.True(faces.TrySerialize());
            Assert.Equal(16, Area(faces.GetResult().Single()), 6);
        }

        [Fact]
        public void Polyline_parts_that_touch_belong_to_one_component()
        {
            using var components = new IndexSerializer();
            var polyline = new Polygon2(new[] { new[] { P(0, 0), P(1, 0) }, new[] { P(5, 5), P(6, 5) }, new[] { P(1, 0), P(2, 0) } });

            Assert.Equal(new[] { 0, 1, 0 }, components.ExportIndices(polyline));
        }

        [Fact]
        public void A_grid_cell_on_a_point_takes_its_value()
        {
            using var grid = new GeometryStreamSession();
            grid.SetOptions(new GeometryOptions { Offset = 2, PartCount = 2, PointCount = 2, Dimension = 1, Shape = new Envelope3(0, 2, 0, 1) });
            grid.SetGeometries(new[] { new ScaledGeometryRecord<MapPoint2>(P(0.5, 0.5), 0, 1), new ScaledGeometryRecord<MapPoint2>(P(1.5, 0.5), 1, 3) });

            Assert.True(grid.WriteToNative());
            var tile = grid.ReadGeometry();
            Assert.Equal(new float[] { 1, 3 }, new[] { tile.Values[0, 0], tile.Values[0, 1] });
        }

        [Fact]
        public void The_triangle_around_a_point_has_the_input_vertices()
        {
            using var tin = new GeometryStreamSerializer();
            tin.SetSpatialReference(new Envelope3(0, 4, 0, 4));
            tin.SetGeometries(new[] { P(0, 0), P(4, 0), P(0, 4) });
            tin.SerializeGeometries();

            Assert.Equal(new long[] { 0, 1, 2 }, tin.Deserialize(P(1, 1)).Select(v => v.Id).OrderBy(id => id));
        }
    }
}
