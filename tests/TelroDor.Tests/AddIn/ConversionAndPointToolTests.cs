using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The conversion and point tools: each worker makes its output feature class through the host's geoprocessing (not run by
    // the stand-in) and names its edit operation by a hidden string; the part the project computes (the cursor or processor that the
    // worker runs inside its edit operation) is called here as the worker calls it, on feature classes made in the stand-in.
    public class ConversionAndPointToolTests : IDisposable
    {
        private readonly string _root = System.IO.Directory.CreateTempSubdirectory("conversion").FullName;

        public void Dispose() => System.IO.Directory.Delete(_root, true);

        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static FeatureClass Features(GeometryType type, Field[] fields, params Geometry[] shapes)
        {
            var all = new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }.Concat(fields);
            var featureClass = new FeatureClass(new Geodatabase("/tmp/t15.gdb"), new FeatureClassDefinition("f" + Guid.NewGuid().ToString("N"), all, type, Sr));
            foreach (var shape in shapes)
            {
                var buffer = featureClass.CreateRowBuffer();
                buffer["SHAPE"] = shape;
                featureClass.CreateRow(buffer);
            }
            return featureClass;
        }

        private static List<Feature> Written(FeatureClass output) => output.Search().AsFeatures().ToList();

        // What FeatureOperation's row worker does with each row (its Execute stops first on its progress text, an absent resource).
        internal static void Process(FeatureOperation operation, Feature feature) =>
            ((FeatureOperation.FeatureProcessor)operation.GetType().GetMethod("CreateProcessor", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(operation, new object[] { new GridToolTests.Tracker() })).ProcessFeature(feature, null);

        [Fact]
        public void Add_xyz_writes_the_end_point_of_each_line_into_its_x_and_y_fields()
        {
            var lines = Features(GeometryType.Polyline, new[] { new Field("X", FieldType.Double), new Field("Y", FieldType.Double) },
                PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(3, 4) }, Sr));

            var feature = Assert.Single(Written(lines));
            Process(new CoordinateFieldGeometry(new FeatureClassSource(lines), false) { XFieldName = "X", YFieldName = "Y", PointLocation = PointLocation.END }, feature);

            // Stored: a row's original values are those it had when last stored (the worker wrote them and never stored the row).
            Assert.Equal((3d, 4d), ((double)feature.GetOriginalValue(feature.FindField("X")), (double)feature.GetOriginalValue(feature.FindField("Y"))));
        }

        [Fact]
        public async System.Threading.Tasks.Task Add_xyz_offers_the_point_locations_of_its_inputs_geometry()
        {
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "addxyz")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition("roads", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Polyline, Sr)));
            var tool = new SoldeVik.TelroDor.Tools.AddXYZ.AddXYZTool();

            await ((SourceItemList)tool.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "roads"));

            Assert.Equal(new[] { PointLocation.CENTER, PointLocation.START, PointLocation.END }, ((EnumValueParameter<PointLocation>)tool.Parameters["point_location"]).Values);
        }

        [Fact]
        public void Shapes_to_centroids_writes_the_centroid_of_the_polygons()
        {
            var squares = Features(GeometryType.Polygon, Array.Empty<Field>(),
                PolygonBuilderEx.CreatePolygon(new[] { P(0, 0), P(0, 2), P(2, 2), P(2, 0) }, Sr), PolygonBuilderEx.CreatePolygon(new[] { P(4, 0), P(4, 2), P(6, 2), P(6, 0) }, Sr));
            var output = Features(GeometryType.Point, Array.Empty<Field>());

            new PolygonCentroidCursor(new FeatureClassSource(squares), false, output, new GroupingOptions { FieldIndexes = new(), ObjectIds = new(), SpatialReference = Sr }, null, CentroidLocation.CENTER)
                .Execute(new GridToolTests.Tracker());

            var points = Written(output).Select(f => (MapPoint)f.GetShape()).ToList();
            Assert.Equal("3 1", string.Join(" | ", points.Select(p => $"{p.X} {p.Y}")));
        }
    
        [Fact]
        public void Features_to_points_writes_both_ends_of_a_line()
        {
            var lines = Features(GeometryType.Polyline, Array.Empty<Field>(), PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(3, 4), P(6, 0) }, Sr));
            var output = Features(GeometryType.Point, Array.Empty<Field>());

            new SampledPointCursor(new FeatureClassSource(lines), false, null) { FeatureClass = output, ObjectIds = new(), Category = PointCategory.BOTH_ENDS }
                .Execute(new GridToolTests.Tracker());

            Assert.Equal("0 0 | 6 0", string.Join(" | ", Written(output).Select(f => (MapPoint)f.GetShape()).Select(p => $"{p.X} {p.Y}")));
        }

        [Fact]
        public void Features_to_points_at_an_equal_number_or_interval_spaces_the_points_along_a_line()
        {
            string Points(PointCategory category)
            {
                var lines = Features(GeometryType.Polyline, Array.Empty<Field>(), PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(3, 4), P(6, 0) }, Sr));
                var output = Features(GeometryType.Point, Array.Empty<Field>());
                new SampledPointCursor(new FeatureClassSource(lines), false, null) { FeatureClass = output, ObjectIds = new(), Category = category, PointCount = 3, Spacing = 4, Direction = PointDirection.START_TO_END }
                    .Execute(new GridToolTests.Tracker());
                return string.Join(" | ", Written(output).Select(f => (MapPoint)f.GetShape()).Select(p => $"{Math.Round(p.X, 6)} {Math.Round(p.Y, 6)}"));
            }

            Assert.Equal("0 0 | 3 4 | 6 0", Points(PointCategory.EQUIDISTANT_NUMBER));
            Assert.Equal("0 0 | 2.4 3.2 | 4.8 1.6", Points(PointCategory.EQUIDISTANT_INTERVAL));
        }

        [Fact]
        public void Points_to_polygons_closes_the_points_into_one_polygon()
        {
            // Given out of order, the corners still close into the square (taken in their order they would cross).
            var points = Features(GeometryType.Point, Array.Empty<Field>(), P(0, 0), P(4, 4), P(4, 0), P(0, 4));
            var output = Features(GeometryType.Polygon, Array.Empty<Field>());

            new FeatureGeometryLoader(new FeatureClassSource(points), false, null, output, new GroupingOptions { FieldIndexes = new(), ObjectIds = new(), SpatialReference = Sr })
                .Execute(new GridToolTests.Tracker());

            Assert.Equal(16, Math.Abs(((Polygon)Assert.Single(Written(output)).GetShape()).Area), 6);
        }
    
        [Fact]
        public async System.Threading.Tasks.Task Points_to_polygons_offers_the_tolerance_units_of_its_inputs_spatial_reference()
        {
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "pointstopolygons")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition("points", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Point, Sr)));
            var tool = new SoldeVik.TelroDor.Tools.PointsToPolygons.Points2PolygonsTool();
            var tolerance = (LinearUnitParameter)tool.Parameters["tolerance"];

            await ((SourceItemList)tool.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "points"));

            Assert.DoesNotContain(SoldeVik.TelroDor.Units.Degree, tolerance.AvailableUnits);
        }

        [Fact]
        public void Points_to_polylines_joins_the_points_into_one_line()
        {
            // Given out of order, the line visits the points in their order along it.
            var points = Features(GeometryType.Point, Array.Empty<Field>(), P(0, 0), P(3, 0), P(1, 0), P(2, 0));
            var output = Features(GeometryType.Polyline, Array.Empty<Field>());

            new FeatureSelectionCursor(new FeatureClassSource(points), false, null, output, new GroupingOptions { FieldIndexes = new(), ObjectIds = new(), SpatialReference = Sr }, false)
                .Execute(new GridToolTests.Tracker());

            Assert.Equal(3, ((Polyline)Assert.Single(Written(output)).GetShape()).Length, 6);
        }

        [Fact]
        public void Polygons_to_polylines_writes_the_outline_of_a_polygon()
        {
            var squares = Features(GeometryType.Polygon, Array.Empty<Field>(), PolygonBuilderEx.CreatePolygon(new[] { P(0, 0), P(0, 2), P(2, 2), P(2, 0) }, Sr));
            var output = Features(GeometryType.Polyline, Array.Empty<Field>());

            new SplitAdjacentPolylinesCursor(new FeatureClassSource(squares), false, null) { FeatureClass = output, ObjectIds = new(), Method = SplitAdjacentPolylinesMethod.NONE }
                .Execute(new GridToolTests.Tracker());

            Assert.Equal(8, ((Polyline)Assert.Single(Written(output)).GetShape()).Length, 6);
        }

        [Fact]
        public void Split_multipart_writes_each_part_of_a_polygon_as_a_feature()
        {
            var twoParts = new PolygonBuilderEx(Sr);
            twoParts.AddPart(new[] { P(0, 0), P(0, 2), P(2, 2), P(2, 0) });
            twoParts.AddPart(new[] { P(4, 0), P(4, 1), P(5, 1), P(5, 0) });
            var output = Features(GeometryType.Polygon, Array.Empty<Field>());

            new SplitFeatureCursor(new FeatureClassSource(Features(GeometryType.Polygon, Array.Empty<Field>(), twoParts.ToGeometry())), false, null, SplitMultipartMethod.SPLIT_INTO_PARTS) { FeatureClass = output, ObjectIds = new() }
                .Execute(new GridToolTests.Tracker());

            Assert.Equal(new[] { 1d, 4d }, Written(output).Select(f => Math.Round(Math.Abs(((Polygon)f.GetShape()).Area), 6)).OrderBy(a => a));
        }
    
        [Fact]
        public void Calculate_geometry_writes_the_perimeter_and_area_of_a_polygon()
        {
            var squares = Features(GeometryType.Polygon, new[] { new Field("P", FieldType.Double), new Field("A", FieldType.Double) },
                PolygonBuilderEx.CreatePolygon(new[] { P(0, 0), P(0, 2), P(2, 2), P(2, 0) }, Sr));

            var feature = Assert.Single(Written(squares));
            Process(new PolygonDraft(new FeatureClassSource(squares), false) { PerimeterField = "P", AreaField = "A" }, feature);

            Assert.Equal((8d, 4d), ((double)feature["P"], (double)feature["A"]));
        }

        [Fact]
        public async System.Threading.Tasks.Task Calculate_geometry_takes_a_missing_spatial_reference_as_unknown()
        {
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "calculate")).FullName;
            await ArcGIS.Desktop.Core.Project.CreateAsync(new ArcGIS.Desktop.Core.CreateProjectSettings { Name = "p", LocationPath = gdbPath });
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            foreach (var (name, sr) in new[] { ("sketch", SpatialReferenceBuilder.CreateSpatialReference(0)), ("parcels", Sr) })
                gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition(name, new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Polygon, sr)));
            var tool = new SoldeVik.TelroDor.Tools.CalculateGeometry.CalculateGeometryTool();
            var input = (SourceItemList)tool.Parameters["in_features"];

            // An input of unknown spatial reference takes no output one; with the input removed (none) it is offered again.
            await input.AddFileAsync(System.IO.Path.Combine(gdbPath, "sketch"));
            Assert.False(tool.Parameters["spatial_ref"].Enabled);
            input.Clear();
            Assert.True(tool.Parameters["spatial_ref"].Enabled);

            // With no output spatial reference (the default) the run reaches its worker, which stops at its edit operation's name (a hidden string).
            await input.AddFileAsync(System.IO.Path.Combine(gdbPath, "parcels"));
            var stop = await Assert.ThrowsAsync<ArgumentException>(() => tool.Execute(tool.Parameters, new GridToolTests.Tracker()));
            Assert.Equal("title", stop.ParamName);
        }

        [Fact]
        public void Create_fishnet_covers_the_extent_with_hexagons_of_the_edge_given()
        {
            var output = Features(GeometryType.Polygon, Array.Empty<Field>());
            var hex = new FishnetGenerator().HexParameters;
            (hex.Offset, hex.EdgeUnits, hex.Spacing, hex.SpacingUnits) = (1, Units.Meters, Math.Sqrt(3) / 2, Units.Meters);

            using (var builder = new FishnetGenerator.CellBuilder(output, SoldeVik.TelroDor.Configurator.Configs.CellType.Hexagonal) { Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 10, 10, Sr), HexParameters = hex })
            {
                builder.PrepareFeatures(null, false);
                builder.BuildCells(new GridToolTests.Tracker());
            }

            var cells = Written(output).Select(f => (Polygon)f.GetShape()).ToList();
            Assert.All(cells, cell => Assert.Equal(1.5 * Math.Sqrt(3), Math.Abs(cell.Area), 6));
            Assert.Equal(cells.Count, cells.Select(c => (Math.Round(c.Extent.Center.X, 6), Math.Round(c.Extent.Center.Y, 6))).Distinct().Count());
            Assert.Equal(100, cells.Sum(c => Math.Abs(GeometryEngine.Instance.Intersection(c, EnvelopeBuilderEx.CreateEnvelope(0, 0, 10, 10, Sr)) is Polygon p ? p.Area : 0)), 6);
        }
    
        [Fact]
        public void Create_fishnet_labels_columns_past_z_with_two_letters()
        {
            var output = Features(GeometryType.Polygon, new[] { new Field("COL", FieldType.String) });
            var rect = new FishnetGenerator().RectParameters;
            (rect.RowCount, rect.ColumnCount, rect.Width, rect.Height, rect.WidthUnits, rect.HeightUnits) = (1, 28, 1, 1, Units.Meters, Units.Meters);
            rect.ColumnIndexStyle = SoldeVik.TelroDor.Configurator.Configs.IndexStyle.CapitalLetter;

            using (var builder = new FishnetGenerator.CellBuilder(output, SoldeVik.TelroDor.Configurator.Configs.CellType.Rectangular)
                { Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 28, 1, Sr), RectParameters = rect, RowTotal = -1, ColumnTotal = output.GetDefinition().FindField("COL") })
            {
                builder.PrepareFeatures(null, false);
                builder.BuildCells(new GridToolTests.Tracker());
            }

            var labels = Written(output).Select(f => (string)f["COL"]).ToList();
            Assert.Equal(new[] { "A", "Z", "AA", "AB" }, new[] { labels[0], labels[25], labels[26], labels[27] });
        }

        [Fact]
        public void Near_spider_diagram_draws_a_line_to_the_nearest_candidate_with_its_distance()
        {
            var input = new FeatureClassSource(Features(GeometryType.Point, Array.Empty<Field>(), P(0, 0)));
            var candidates = new FeatureClassSource(Features(GeometryType.Point, Array.Empty<Field>(), P(10, 0), P(3, 4)));
            var output = Features(GeometryType.Polyline, new[] { new Field("DIST", FieldType.Double) });

            // ExportOptions (the tool's output options) has a namesake in 006, so it is made by its property's type.
            var spider = new AlignmentCursorSource(input, false) { Table = output, FieldIndexes = new SentinelDefaults { QuinaryIndex = output.GetDefinition().FindField("DIST") }, Sources = new[] { candidates } };
            var options = typeof(AlignmentCursorSource).GetProperty("Options");
            options.SetValue(spider, Activator.CreateInstance(options.PropertyType));
            foreach (var (name, value) in new (string, object)[] { ("ShowDistance", true), ("DistanceFieldName", "DIST"), ("MaxRows", 1), ("DistanceUnits", Units.Meters) })
                options.PropertyType.GetProperty(name).SetValue(options.GetValue(spider), value);

            spider.Run(new GridToolTests.Tracker(), null);

            var line = Assert.Single(Written(output));
            Assert.Equal((5d, 5d), (Math.Round((double)line["DIST"], 6), Math.Round(((Polyline)line.GetShape()).Length, 6)));
        }
    
        [Fact]
        public void Symbol_rotation_writes_the_angle_of_the_nearest_baseline()
        {
            // A point on a segment takes its angle; one on the baseline's last vertex the last segment's.
            var points = Features(GeometryType.Point, new[] { new Field("ANGLE", FieldType.Double) }, P(1, 0), P(2, 3));
            var baseline = new FeatureClassSource(Features(GeometryType.Polyline, Array.Empty<Field>(), PolylineBuilderEx.CreatePolyline(new[] { P(0, -1), P(2, 1), P(2, 3) }, Sr)));
            var rotation = new FeatureLabelSource(new FeatureClassSource(points), baseline, points.GetDefinition().FindField("ANGLE"), null, 0, RotationStyle.ARITHMETIC, false, false);

            var features = Written(points);
            features.ForEach(feature => Process(rotation, feature));

            Assert.Equal(new[] { 45d, 90d }, features.Select(f => Math.Round((double)f.GetOriginalValue(f.FindField("ANGLE")), 6))); // stored
        }

        [Fact]
        public void Intersection_points_writes_each_crossing_of_the_input_and_overlay_lines_once()
        {
            // FeatureClassPointWriter.ExportPoints' loop body (the loop stops first on its progress text, an absent resource).
            var line = PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(4, 4) }, Sr);
            var overlay = Features(GeometryType.Polyline, Array.Empty<Field>(), PolylineBuilderEx.CreatePolyline(new[] { P(0, 4), P(4, 0) }, Sr),
                PolylineBuilderEx.CreatePolyline(new[] { P(0, 2), P(4, 2) }, Sr), PolylineBuilderEx.CreatePolyline(new[] { P(0, 1), P(4, 1) }, Sr));
            var output = Features(GeometryType.Point, Array.Empty<Field>());
            var options = new FeatureClassTaskOptions { DataSource = new FeatureClassSource(Features(GeometryType.Polyline, Array.Empty<Field>(), line)), OverlayRows = new FeatureClassSource(overlay), RemoveDuplicates = true };
            var writer = new FeatureClassPointWriter(options, output);
            object Call(string name, params object[] args) => typeof(FeatureClassPointWriter).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(writer, args);
            // The crossings (SingletonHolder002, a name 006 holds too).
            var crossings = typeof(FeatureClassPointWriter).Assembly.GetType("SoldeVik.TelroDor.Internal.SingletonHolder002").GetMethod("GetIntersectionPoints");

            using (var insert = output.CreateInsertCursor())
            using (var buffer = output.CreateRowBuffer())
            {
                foreach (var shape in ((IEnumerable<Geometry>)Call("GetOverlayShapes", line)).ToList())
                    Call("WritePoints", insert, buffer, crossings.Invoke(null, new object[] { line, shape, false }), Sr);
                Call("FlushBuffer", buffer, insert, Sr);
            }

            Assert.Equal("1 1 | 2 2", string.Join(" | ", Written(output).Select(f => (MapPoint)f.GetShape()).Select(p => $"{Math.Round(p.X, 6)} {Math.Round(p.Y, 6)}").OrderBy(p => p)));
        }

        [Fact]
        public async System.Threading.Tasks.Task The_workers_refuse_a_missing_input_output_name_or_extent()
        {
            // Add XYZ, Calculate geometry and Symbol rotation's workers (FeatureClassTaskBase) without an input layer.
            Assert.Equal("Feature Layer is not set.", (await Assert.ThrowsAsync<GPException>(() => new AddFieldCommand(new AddFieldParameters()).ExecuteAsync(new GridToolTests.Tracker()))).Message);
            // Create fishnet: no output name, then a line or polygon output without an extent.
            await Assert.ThrowsAsync<ArgumentNullException>(() => new FishnetGenerator().GenerateAsync());
            var noExtent = new FishnetGenerator { OutputName = "net", GeometryType = ArcGIS.Core.CIM.esriGeometryType.esriGeometryPolygon };
            Assert.Contains("Extent", (await Assert.ThrowsAsync<ArgumentNullException>(() => noExtent.GenerateAsync())).Message);
        }
    }
}
