using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The polygon tools' workers hand the host's geometries to the engine and read the host's polygons back through these
    // bridges; each is called here as its worker calls it.
    public class PolygonToolTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static Polygon Square(double x0, double y0, double x1, double y1) =>
            PolygonBuilderEx.CreatePolygon(new[] { P(x0, y0), P(x0, y1), P(x1, y1), P(x1, y0) }, Sr);

        // 006 holds classes of the same names (PolygonBuilder2, PolygonWriter): the add-in's are taken from its assembly.
        private static dynamic AddIn(string name, params object[] args) =>
            Activator.CreateInstance(typeof(PolygonAssembler2).Assembly.GetType("SoldeVik.TelroDor.Internal." + name, true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);

        [Fact]
        public void Convex_hull_of_a_group_is_one_polygon_in_the_layer_spatial_reference()
        {
            // GeometryBuffer (convex hull worker): SetSource, then the group's geometries, then polygons until none is left.
            using IDisposable owner = AddIn("PolygonBuilder2");
            dynamic builder = owner;
            builder.SetSource(new LayerSource { SpatialReference = Sr });

            Assert.True((bool)builder.ConvertGeometries(new Geometry[] { P(0, 0), P(4, 0), P(2, 1), P(4, 4), P(0, 4) }));
            Polygon hull = builder.GetPolygon();
            Assert.Equal(16, hull.Area, 6);
            Assert.Same(Sr, hull.SpatialReference);
            Assert.Null((object)builder.GetPolygon());
        }

        [Fact]
        public void Concave_hull_of_an_L_of_points_leaves_the_notch_out()
        {
            // GeometryProcessor (concave hull worker's row reader): Open with the query, Accumulate a group, read the polygon.
            using var hull = new GeometryAccumulator2();
            hull.Open(new GeometryQuery { SpatialReference = Sr, GeometryType = GeometryType.Point, Relation = SoldeVik.TelroDor.Internal.SeekOrigin.Begin, Tolerance = 1.2, Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 4, 4, Sr) });

            Assert.True(hull.Accumulate(Enumerable.Range(0, 25).Where(i => i % 5 <= 2 || i / 5 <= 2).Select(i => P(i % 5, i / 5))));
            var polygon = hull.GetResultPolygon();
            Assert.Equal(12, polygon.Area, 6);
            Assert.Same(Sr, polygon.SpatialReference);
        }

        [Fact]
        public void Weighted_Thiessen_cells_are_read_until_none_is_left()
        {
            // RowExtentProcessor (weighted Thiessen worker): the extent and tolerance, the weighted points, then a cell per call.
            using var assembler = new PolygonAssembler2();
            assembler.LoadSpatialReference(new ExtentSettings { SpatialReference = Sr, Extent = EnvelopeBuilderEx.CreateEnvelope(-10, -10, 10, 10, Sr), Tolerance = 0 });
            assembler.AddRecords(new[] { new RecordEntry(P(0, 0), 1, 1), new RecordEntry(P(3, 0), 2, 2) });

            var cells = new List<Polygon>();
            for (Polygon cell; (cell = assembler.BuildPolygon()) != null;)
                cells.Add(cell);
            Assert.Equal(2, cells.Count);
            // |x - (0,0)| / 1 <= |x - (3,0)| / 2: the disk of centre (-1, 0) and radius 2.
            Assert.Equal(4 * Math.PI, cells[0].Area, 0.05);
            Assert.Equal(400, cells.Sum(c => c.Area), 0);
        }

        [Fact]
        public void Constrained_Thiessen_cells_divide_the_constraining_polygon_by_point_ids()
        {
            // FeatureProcessor (constrained Thiessen worker): the points with their ids, then each constraining polygon.
            using var builder = new PolygonBuilder3(_ => true);
            builder.SetSpatialReference(new SpatialReferenceSource3 { SpatialReference = Sr });
            builder.AddGeometry(7, P(1, 1));
            builder.AddGeometry(8, MultipointBuilderEx.CreateMultipoint(new[] { P(3, 1) }, Sr));
            builder.Flush();
            var square = Square(0, 0, 4, 2);

            Assert.Equal(0, builder.BuildPolygons(square.Extent, square.Parts[0].ToArray(), Enumerable.Empty<Segment[]>()));
            var cells = builder.GetResult().ToDictionary(c => c.oid, c => c.polygon);
            Assert.Equal(new long[] { 7, 8 }, cells.Keys.OrderBy(id => id));
            Assert.Equal(4, cells[7].Area, 6);
            Assert.Same(Sr, cells[8].SpatialReference);
        }

        [Fact]
        public void Divide_overlapping_polygons_shares_the_overlap_and_keeps_the_ids()
        {
            // SelectionExtentTask (divide overlapping polygons worker): settings, the input polygons with their object ids, the pieces.
            using IDisposable owner = AddIn("PolygonWriter", (ProgressCallbackOptional)(_ => true));
            dynamic writer = owner;
            writer.WriteSettings(new ExportOptions4 { SpatialReference = Sr, Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 6, 4, Sr) });
            writer.WritePolygons(new[] { (Square(0, 0, 4, 4), 1L), (Square(2, 0, 6, 4), 2L) });

            var pieces = ((IEnumerable<(Polygon Polygon, long Id)>)writer.EnumeratePolygons()).ToList();
            Assert.Equal(new long[] { 1, 2 }, pieces.Select(p => p.Id));
            Assert.All(pieces, p => Assert.Equal(12, p.Polygon.Area, 6));
            Assert.Same(Sr, pieces[0].Polygon.SpatialReference);
        }

        [Fact]
        public void Divide_overlapping_polygons_keeps_the_separate_rings_of_a_polygon()
        {
            // The pieces come back through GeometryConversions.ToPolygon: each ring is a part of its own.
            using IDisposable owner = AddIn("PolygonWriter", (ProgressCallbackOptional)(_ => true));
            dynamic writer = owner;
            writer.WriteSettings(new ExportOptions4 { SpatialReference = Sr, Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 10, 4, Sr) });
            var twoSquares = PolygonBuilderEx.CreatePolygon(Square(0, 0, 4, 4).Parts.Concat(Square(6, 0, 10, 4).Parts), Sr);
            writer.WritePolygons(new[] { (twoSquares, 1L) });

            var piece = Assert.Single((IEnumerable<(Polygon Polygon, long Id)>)writer.EnumeratePolygons());
            Assert.Equal(2, piece.Polygon.PartCount);
            Assert.Equal(32, piece.Polygon.Area, 6);
        }

        [Fact]
        public void Divide_overlapping_polygons_sets_no_extent_when_no_selected_feature_has_a_shape()
        {
            // SelectionExtentTask: the extent of the layer's selected features (none when none has a shape) goes into the writer's settings.
            var featureClass = new ArcGIS.Core.Data.FeatureClass(new ArcGIS.Core.Data.Geodatabase("/tmp/divide.gdb"), new ArcGIS.Core.Data.FeatureClassDefinition("f" + Guid.NewGuid().ToString("N"),
                new[] { new ArcGIS.Core.Data.Field("OBJECTID", ArcGIS.Core.Data.FieldType.OID), new ArcGIS.Core.Data.Field("SHAPE", ArcGIS.Core.Data.FieldType.Geometry) }, GeometryType.Polygon, Sr));
            featureClass.CreateRow(featureClass.CreateRowBuffer());
            var layer = new ArcGIS.Desktop.Mapping.FeatureLayer(featureClass);
            layer.Select();
            var task = new SelectionExtentTask(new TaskOptions { FeatureSource = new FeatureLayerSource(layer), UseSelection = true });

            var extent = (Envelope)typeof(SelectionExtentTask).GetMethod("GetExtent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(task, new object[] { true });
            Assert.Null(extent);
            using IDisposable owner = AddIn("PolygonWriter", (ProgressCallbackOptional)(_ => true));
            dynamic writer = owner;
            writer.WriteSettings(new ExportOptions4 { SpatialReference = Sr, Extent = extent });
            writer.WritePolygons(Array.Empty<(Polygon, long)>());
            Assert.Empty((IEnumerable<(Polygon Polygon, long Id)>)writer.EnumeratePolygons());
        }

        [Fact]
        public void Polygon_width_points_lie_on_the_centre_line_of_each_part()
        {
            // PartWidthFieldTool (polygon width worker): the output spatial reference, then each polygon's points with part id and half-width (the writer doubles it).
            using var extractor = new PolygonPointExtractor(_ => true);
            extractor.UpdateSpatialReference(new DefaultOptions { SpatialReference = Sr });
            var twoParts = PolygonBuilderEx.CreatePolygon(Square(0, 0, 10, 2).Parts.Concat(Square(0, 5, 10, 9).Parts).Select(p => p.ToList()), Sr);

            var parts = extractor.CreateGeometry(twoParts).Select(part => part.ToList()).ToList();
            Assert.Equal(2, parts.Count);
            Assert.All(parts[0], p => Assert.Equal(1, p.Item1.Y, 6));
            Assert.All(parts[1], p => Assert.Equal(7, p.Item1.Y, 6));
            Assert.All(parts[0], p => Assert.Equal(1, p.Item3, 0.01));
            Assert.True(parts[1].Max(p => p.Item3) > parts[0].Max(p => p.Item3));
            Assert.Same(Sr, parts[0][0].Item1.SpatialReference);
        }

        [Fact]
        public void Centre_lines_of_a_long_rectangle_run_down_its_middle()
        {
            // PolylineCursor (centre lines worker): the layer's spatial reference, then each feature's lines.
            using IDisposable owner = AddIn("PolygonToPolylineConverter", (ProgressCallbackOptional)(_ => true));
            dynamic converter = owner;
            converter.SetOptions(new SpatialOptions { SpatialReference = Sr });

            var lines = ((IEnumerable<Polyline>)converter.ProjectPolygons(Square(0, 0, 10, 2))).ToList();
            Assert.NotEmpty(lines);
            Assert.All(lines.SelectMany(l => l.Points), p => Assert.Equal(1, p.Y, 6));
            Assert.Same(Sr, lines[0].SpatialReference);
        }

        [Fact]
        public void Outside_centre_lines_run_down_a_gap_from_the_extent_to_where_it_grows_past_the_cut_off()
        {
            // SelectionEnvelopeTask (outside centre lines worker): the input's extent and half the cut-off distances (0 and 3),
            // the polygons, then lines until none is left. A and B leave an alley 2 wide; it grows past 3 wide between their
            // top corners at y = 2 + sqrt(1.5^2 - 1); C stands too far from both.
            using var builder = new PolygonSetBuilder(_ => true);
            builder.SetExtent(new ExtentSettings2 { SpatialReference = Sr, Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 6, 8, Sr), MinValue = 0, MaxValue = 1.5 });
            builder.AddPolygons(new[] { Square(0, 0, 2, 2), Square(4, 0, 6, 2), Square(0, 6, 2, 8) });

            var lines = new List<Polyline>();
            for (Polyline line; (line = builder.ToPolyline()) != null;)
                lines.Add(line);
            var points = lines.Single().Points;
            Assert.All(points, p => Assert.Equal(3, p.X, 6));
            Assert.Equal(0, points.Min(p => p.Y), 6);
            Assert.Equal(2 + Math.Sqrt(1.25), points.Max(p => p.Y), 6);
            Assert.All(points.Skip(1).Zip(points), pair => Assert.True(Math.Abs(pair.First.Y - pair.Second.Y) > 1e-9));
        }

        [Fact]
        public void Square_off_turns_a_skewed_quadrilateral_into_a_rectangle()
        {
            // PolygonAlignmentOperation (square off worker): the factory set with the spatial reference's resolution and the largest
            // deviation (radians), then each polygon.
            var factory = new PolygonFactory(_ => true);
            factory.Configure(new Origin { SpatialReference = Sr, X = Sr.XYResolution, Y = 10 / 180.0 * Math.PI });
            var skewed = PolygonBuilderEx.CreatePolygon(new[] { P(0, 0), P(0.05, 2), P(4, 2.02), P(4, 0) }, Sr);

            var squared = factory.CreateGeometry(skewed);
            var corners = squared.Points.Take(squared.PointCount - 1).ToList();
            Assert.Equal(4, corners.Count);
            for (int i = 0; i < 4; i++)
            {
                MapPoint a = corners[i], b = corners[(i + 1) % 4], c = corners[(i + 2) % 4];
                Assert.Equal(0, (b.X - a.X) * (c.X - b.X) + (b.Y - a.Y) * (c.Y - b.Y), 6);
            }
            Assert.Equal(skewed.Area, squared.Area, 0.2);
        }

        [Fact]
        public void Holes_are_the_counter_clockwise_rings_of_a_polygon()
        {
            // Outer rings run clockwise, holes counter-clockwise.
            var outer = Square(0, 0, 4, 4);
            var hole = PolygonBuilderEx.CreatePolygon(new[] { P(1, 1), P(3, 1), P(3, 3), P(1, 3) }, Sr);

            Assert.Equal(0, outer.CountHoles());
            Assert.Equal(1, outer.CombinePolygons(hole).CountHoles());
        }

        [Fact]
        public void Square_off_gives_the_same_rectangle_whichever_vertex_the_ring_starts_at()
        {
            // A ring that starts at a straight vertex is turned to start at a corner before the edges' mean direction is weighted.
            var factory = new PolygonFactory(_ => true);
            factory.Configure(new Origin { SpatialReference = Sr, X = Sr.XYResolution, Y = 10 / 180.0 * Math.PI });
            var fromStraight = PolygonBuilderEx.CreatePolygon(new[] { P(0, 1), P(0.1, 2), P(6, 2.3), P(6, 0), P(0, 0) }, Sr);
            var fromCorner = PolygonBuilderEx.CreatePolygon(new[] { P(0.1, 2), P(6, 2.3), P(6, 0), P(0, 0), P(0, 1) }, Sr);

            var expected = factory.CreateGeometry(fromCorner).Points.ToList();
            var squared = factory.CreateGeometry(fromStraight).Points.ToList();
            Assert.Equal(expected.Count, squared.Count);
            Assert.All(expected.Zip(squared), pair => Assert.True(Math.Abs(pair.First.X - pair.Second.X) < 1e-6 && Math.Abs(pair.First.Y - pair.Second.Y) < 1e-6));
        }
    }
}
