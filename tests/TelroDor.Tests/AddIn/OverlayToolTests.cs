using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.Tools.Identity;
using SoldeVik.TelroDor.UI.Tools.EliminateSlivers;
using SoldeVik.TelroDor.UI.Tools.Identity;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The polygon and overlay tools: each worker makes its output feature class through the host's geoprocessing (not run by
    // the stand-in), then its row processor, which the project computes, writes the output features into it. That part is called
    // here as the worker calls it, on feature classes made in the stand-in.
    public class OverlayToolTests : IDisposable
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private readonly string _root = System.IO.Directory.CreateTempSubdirectory("overlay").FullName;

        public void Dispose() => System.IO.Directory.Delete(_root, true);

        internal sealed class Tracker : ICancelTracker
        {
            private string _message;
            public int Said { get; private set; }
            public bool IsCancellationRequested => false;
            public string Message { get => _message; set { _message = value; Said++; } }
            public int MaxRange { get; set; }
            public int Position => 0;
            public void InitCancelTracker(long min, long max, long step) { }
            public void SetPosition(long position) { }
            public void Step() { }
            public void SetMessage(string message) => Message = message;
            public void ThrowIfCancellationRequested() { }
        }

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static IEnumerable<MapPoint> Ring(double x0, double y0, double x1, double y1) => new[] { P(x0, y0), P(x0, y1), P(x1, y1), P(x1, y0) };

        private static Polygon Square(double x0, double y0, double x1, double y1) => PolygonBuilderEx.CreatePolygon(Ring(x0, y0, x1, y1), Sr);

        // A polygon of the rings given as they are (a counter-clockwise ring is a hole).
        private static Polygon Rings(params IEnumerable<MapPoint>[] rings) =>
            PolygonBuilderEx.CreatePolygon(rings.SelectMany(ring => PolygonBuilderEx.CreatePolygon(ring, Sr).Parts).Select(part => part.ToList()), Sr);

        // A polygon feature class (OBJECTID, SHAPE, NAME) holding the shapes given, named "A", "B", ...
        private static FeatureClass Polygons(params Polygon[] shapes) => Polygons(new[] { "NAME" }, shapes);

        private static FeatureClass Polygons(string[] names, params Polygon[] shapes) => Features(GeometryType.Polygon, names, shapes);

        private static FeatureClass Features(GeometryType type, string[] names, params Geometry[] shapes)
        {
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }.Concat(names.Select(n => new Field(n, FieldType.String, length: 20)));
            var featureClass = new FeatureClass(new Geodatabase("/tmp/t14.gdb"), new FeatureClassDefinition("f" + Guid.NewGuid().ToString("N"), fields, type, Sr));
            for (int i = 0; i < shapes.Length; i++)
            {
                var buffer = featureClass.CreateRowBuffer();
                buffer["SHAPE"] = shapes[i];
                buffer["NAME"] = ((char)('A' + i)).ToString();
                featureClass.CreateRow(buffer);
            }
            return featureClass;
        }

        private static List<Feature> Written(FeatureClass output)
        {
            using var cursor = output.Search();
            var features = new List<Feature>();
            while (cursor.MoveNext())
                features.Add((Feature)cursor.Current);
            return features;
        }

        [Fact]
        public void Fill_holes_removes_the_holes_up_to_the_largest_area_and_keeps_the_attributes()
        {
            // AlignPolygonsOperation: PolygonFeatureTable over the input writes each polygon without its small holes.
            var withHoles = Rings(Ring(0, 0, 10, 10), Ring(1, 1, 2, 2).Reverse(), Ring(4, 4, 8, 8).Reverse());
            var output = Polygons();
            var table = new PolygonFeatureTable(new FeatureClassSource(Polygons(withHoles)), false) { FeatureClass = output, OutputSpatialReference = Sr, Tolerance = 2 };

            table.Execute(new Tracker());

            var filled = Assert.Single(Written(output));
            Assert.Equal(100 - 16, filled.GetShape() is Polygon p ? p.Area : 0, 6);
            Assert.Equal("A", filled["NAME"]);
        }

        [Fact]
        public void Eliminate_slivers_deletes_the_thin_small_part_of_a_feature()
        {
            // SliverOperation: SliverEliminator over the input, the thin parts (circularity under the threshold, area under the minimum) left out.
            var output = Polygons();
            var eliminator = new SliverEliminator(new FeatureClassSource(Polygons(Rings(Ring(0, 0, 10, 10), Ring(20, 0, 30, 0.1)))), false, null)
            {
                FeatureClass = output, OutputSpatialReference = Sr, MinimumArea = 5, ShapeFactor = ShapeFactorType.CIRCULARITY,
                CircularityThreshold = 0.5, ModificationType = SliverModificationType.DELETE
            };

            eliminator.Execute(new Tracker());

            var kept = Assert.Single(Written(output));
            Assert.Equal(100, ((Polygon)kept.GetShape()).Area, 6);
            Assert.Equal("A", kept["NAME"]);
        }

        [Fact]
        public void Erase_writes_the_part_of_each_input_feature_outside_the_erase_features()
        {
            // CreateFeaturesTask: the union of the erase features, then GeometryBufferCursor writes each input feature's difference.
            var output = Polygons();
            var eraseShape = SelfHolder0993.CreateGeometry(new FeatureClassSource(Polygons(Square(2, 0, 6, 4), Square(0, 3, 1, 4))), false, null);
            new GeometryBufferCursor(new FeatureClassSource(Polygons(Square(0, 0, 4, 4), Square(10, 10, 11, 11))), false, eraseShape, null) { Target = output }.Execute(new Tracker());

            var rest = Written(output);
            Assert.Equal(new[] { 7d, 1d }, rest.Select(f => Math.Round(((Polygon)f.GetShape()).Area, 6)));
            Assert.Equal(new[] { "A", "B" }, rest.Select(f => f["NAME"]));
        }

        [Fact]
        public void Identity_splits_each_input_feature_by_the_overlay_and_takes_the_overlay_attributes()
        {
            // FieldSyncJob: SpatialSelectionCursor over the input with the overlay; the input's fields then the overlay's in the output.
            var output = Polygons(new[] { "NAME", "NAME_1" });
            var overlay = Polygons(Square(2, 0, 6, 4));
            new SpatialSelectionCursor(new FeatureClassSource(Polygons(Square(0, 0, 4, 4))), false, null)
            {
                FeatureClass = output, ObjectIds = new List<int> { -1, -1, 2, -1 }, ObjectIds3 = new List<int> { -1, -1, -1, 2 }, Table = new FeatureClassSource(overlay)
            }.Execute(new Tracker());

            var pieces = Written(output).ToDictionary(f => (f["NAME_1"] as string) ?? "", f => f);
            Assert.Equal(new[] { "", "A" }, pieces.Keys.OrderBy(k => k));
            Assert.All(pieces.Values, f => Assert.Equal(("A", 8d), ((string)f["NAME"], Math.Round(((Polygon)f.GetShape()).Area, 6))));
            Assert.Equal(2, ((Polygon)pieces["A"].GetShape()).Extent.XMin, 6);
        }

        [Fact]
        public void Build_Thiessen_polygons_writes_each_point_cell_inside_the_extent_with_the_point_attributes()
        {
            // EnvelopeSelectionTool: ThiessenPolygonBuilder over the input points, in the extent given.
            var output = Polygons();
            var points = Features(GeometryType.Point, new[] { "NAME" }, P(1, 1), P(3, 1));
            new ThiessenPolygonBuilder(new FeatureClassSource(points), false, null, EnvelopeBuilderEx.CreateEnvelope(0, 0, 4, 2, Sr), false) { FeatureClass = output }.Execute(new Tracker());

            var cells = Written(output);
            Assert.Equal(new[] { "A", "B" }, cells.Select(f => f["NAME"]));
            Assert.All(cells, f => Assert.Equal(4, ((Polygon)f.GetShape()).Area, 6));
            Assert.Equal(2, cells[1].GetShape().Extent.XMin, 6);
        }

        [Fact]
        public void Thiessen_cell_of_a_multipoint_feature_joins_the_cells_of_its_points()
        {
            // Build Thiessen (ThiessenPolygonBuilder) and constrained Thiessen (FeatureProcessor): a feature's row took the cell of its last point only.
            var points = Features(GeometryType.Multipoint, new[] { "NAME" }, MultipointBuilderEx.CreateMultipoint(new[] { P(1, 1), P(5, 1) }, Sr), MultipointBuilderEx.CreateMultipoint(new[] { P(3, 1) }, Sr));
            var built = Polygons();
            new ThiessenPolygonBuilder(new FeatureClassSource(points), false, null, EnvelopeBuilderEx.CreateEnvelope(0, 0, 6, 2, Sr), false) { FeatureClass = built }.Execute(new Tracker());
            var constrained = Polygons();
            using var builder = new PolygonBuilder3(_ => true);
            builder.SetSpatialReference(new SpatialReferenceSource3 { SpatialReference = Sr });
            new FeatureProcessor(new FeatureClassSource(points), false, null, new FeatureClassSource(Polygons(Square(0, 0, 6, 2))), false, builder) { DestinationFeatureClass = constrained }.Execute(new Tracker());

            foreach (var output in new[] { built, constrained })
                Assert.Equal(new[] { ("A", 8d), ("B", 4d) }, Written(output).Select(f => ((string)f["NAME"], Math.Round(((Polygon)f.GetShape()).Area, 6))));
        }

        [Fact]
        public void Split_polygons_cuts_each_polygon_along_the_lines_of_the_split_layer()
        {
            // SplitPolygonsOperation: SplitPolygonsCursor over the input, split by the features of another layer, without buffer.
            var output = Polygons();
            var lines = Features(GeometryType.Polyline, new[] { "NAME" }, PolylineBuilderEx.CreatePolyline(new[] { P(1, -1), P(1, 5) }, Sr));
            new SplitPolygonsCursor(new FeatureClassSource(Polygons(Square(0, 0, 4, 4))), false, null)
            {
                FeatureClass = output, SplitMethod = SplitPolygonsMethod.BY_FEATURE_LAYER, FeatureLayer = new FeatureClassSource(lines),
                BufferSource = SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource.NO_BUFFER
            }.Execute(new Tracker());

            var pieces = Written(output);
            Assert.Equal(new[] { 4d, 12d }, pieces.Select(f => Math.Round(((Polygon)f.GetShape()).Area, 6)).OrderBy(a => a));
            Assert.All(pieces, f => Assert.Equal("A", f["NAME"]));
        }

        [Fact]
        public void Update_polygon_features_writes_the_update_features_into_the_output_with_their_shapes()
        {
            // FieldMappingJob: after the input's part outside the update features (erase's path), its second cursor copies the update
            // features into the output through the field map the job makes from the output's own (the host makes the output; in a
            // file geodatabase its OBJECTID and SHAPE are reserved names, so only NAME is in that map).
            var output = Polygons();
            var update = new FeatureClassSource(Polygons(Square(9, 9, 10, 10), Square(2, 0, 6, 4)));
            var job = new FieldMappingJob(GeometryType.Polygon, new CreateFeaturesParameters { FeatureSource = new FeatureClassSource(Polygons(Square(0, 0, 4, 4))), Layer = update });
            var importer = typeof(FeatureImporter<CreateFeaturesParameters>);
            importer.GetProperty("FeatureClass").SetValue(job, output);
            importer.GetField("FieldAliases", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(job, new Dictionary<string, string> { ["NAME"] = "NAME" });
            var fields = (List<int>)typeof(FieldMappingJob).GetMethod("GetUpdateFieldIndexes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(job, null);

            new FeatureQueryCursor(update, false, false, null) { Target = output, Buffer = fields.Select(i => new FieldCapitalizationSettings(i)).ToArray() }.Execute(new Tracker());

            var written = Written(output).Select(f => ((string)f["NAME"], Math.Round((f.GetShape() as Polygon)?.Area ?? 0, 6)));
            Assert.Equal(new[] { ("A", 1d), ("B", 16d) }, written);
        }

        [Fact]
        public void Polygon_width_writes_the_width_of_the_polygon_at_each_point()
        {
            // PartWidthFieldTool: WidthPointCursor writes the points the engine finds, with their part id and width.
            using var extractor = new PolygonPointExtractor(_ => true);
            extractor.UpdateSpatialReference(new DefaultOptions { SpatialReference = Sr });
            var target = new FeatureClass(new Geodatabase("/tmp/t14.gdb"), new FeatureClassDefinition("w" + Guid.NewGuid().ToString("N"),
                new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry), new Field("PART_ID", FieldType.Integer), new Field("WIDTH", FieldType.Double) }, GeometryType.Point, Sr));

            new WidthPointCursor(new FeatureClassSource(Polygons(Square(0, 0, 10, 2))), false, null, extractor)
            {
                FeatureClass = target, ObjectIds = new List<int> { -1, -1, -1, -1 }, PartIdFieldName = "PART_ID", WidthFieldName = "WIDTH"
            }.Execute(new Tracker());

            var points = Written(target);
            Assert.NotEmpty(points);
            Assert.All(points, f => Assert.Equal(2, Convert.ToDouble(f["WIDTH"]), 0.01));
        }

        [Fact]
        public void Field_pages_hand_their_fields_to_their_tools()
        {
            // Identity and Eliminate slivers add an id (or origin) field only when its parameter's AddField is set, as they save it.
            var identity = new IdentityTool();
            new IdentityFieldsViewModel((FieldParameter)identity.Parameters["inputIdField"], (FieldParameter)identity.Parameters["overlayIdField"]) { SourceIdFieldEnabled = false };
            identity.SaveParametersState();
            Assert.Equal((false, true), (identity.InputIdField.Add, identity.OverlayIdField.Add));

            var slivers = new EliminateSliversTool();
            IParameterCollection p = slivers.Parameters;
            new SliverFieldsViewModel((FieldParameter)p["id_field_name"], (FieldParameter)p["origin_field_name"], (EnumValueParameter<SliverModificationType>)p["modification_type"]) { IdFieldEnabled = false, OriginFieldEnabled = false };
            slivers.SaveParametersState();
            Assert.Equal((false, false), (slivers.IdField.Add, slivers.OriginField.Add));

            // Polygon width's window names its field parameters by the tool's ParameterNames (its fields were made under other names).
            var width = new SoldeVik.TelroDor.Tools.CalculatePolygonWidth.CalculatePolygonWidthTool();
            foreach (var (name, value) in new[] { ("width_field_name", "W"), ("polygon_id_field_name", "PID"), ("part_id_field_name", "PART") })
                new SoldeVik.TelroDor.UI.ViewModels.StringViewModel(width.Parameters.GetValue<FieldParameter>(name)) { Value = value };
            width.SaveParametersState();
            Assert.Equal(("W", "PID", "PART"), (width.WidthField, width.PolygonIdField, width.PartIdField));
        }

        [Fact]
        public async System.Threading.Tasks.Task Centre_lines_and_constrained_Thiessen_hand_the_output_name_chosen_to_their_worker()
        {
            // With no output chosen, the worker is handed no name and refuses it (Centre lines handed the parameter's own name; constrained
            // Thiessen read its parameters under names they aren't made with).
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "centrelines")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            foreach (var (name, type) in new[] { ("polygons", GeometryType.Polygon), ("points", GeometryType.Point) })
                gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition(name, new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, type, Sr)));
            var tool = new SoldeVik.TelroDor.Tools.CenterLines.ConvertPolygonsToCenterLinesTool();
            await ((SourceItemList)tool.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "polygons"));
            var thiessen = new SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons.ConstrainedThiessenPolygonsTool();
            await ((SourceItemList)thiessen.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "points"));
            await ((SourceItemList)thiessen.Parameters["overlay_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "polygons"));

            foreach (var run in new Func<System.Threading.Tasks.Task>[] { () => tool.Execute(tool.Parameters, new Tracker()), () => thiessen.Execute(thiessen.Parameters, new Tracker()) })
                Assert.Equal("Tool name must not be empty", (await Assert.ThrowsAsync<InvalidOperationException>(run)).Message);
        }

        [Fact]
        public async System.Threading.Tasks.Task Attract_and_split_multipart_find_an_output_already_in_the_folder_or_geodatabase_chosen()
        {
            // Each worker, finding the output there, says it deletes it first (the message is an absent resource; the run stops later, where
            // the output is made). Attract looked in a workspace named like the output's full path, Split multipart for a dataset named
            // like its parameter; an output chosen in a geodatabase was named "lines..gdb".
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "inputs")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            foreach (var (name, type) in new[] { ("polygons", GeometryType.Polygon), ("baselines", GeometryType.Polyline) })
                gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition(name, new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, type, Sr)));

            async System.Threading.Tasks.Task<int> Said(SoldeVik.TelroDor.Tools.ToolBase tool, string outputName, string baselineName = null, bool inGeodatabase = false)
            {
                await ((SourceItemList)tool.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "polygons"));
                if (baselineName != null)
                    await ((SourceItemList)tool.Parameters[baselineName]).AddFileAsync(System.IO.Path.Combine(gdbPath, "baselines"));
                string folder = inGeodatabase ? System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, System.IO.Path.GetRandomFileName() + ".gdb")).FullName
                    : System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, System.IO.Path.GetRandomFileName())).FullName;
                var output = (OutputFeatureClassParameter)tool.Parameters[outputName];
                await output.OpenAsync(System.IO.Path.Combine(folder, "lines"));
                if (inGeodatabase)
                {
                    var outputGdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(folder)));
                    outputGdb.Add(new FeatureClass(outputGdb, new FeatureClassDefinition("lines", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Polyline, Sr)));
                }
                else
                    System.IO.File.Create(System.IO.Path.Combine(output.Workspace, output.DatasetName)).Dispose();
                var tracker = new Tracker();
                await Record.ExceptionAsync(() => tool.Execute(tool.Parameters, tracker));
                return tracker.Said;
            }

            Assert.Equal(1, await Said(new SoldeVik.TelroDor.Tools.AttractFeatures.AttractFeaturesTool(), "out_feature_class", "in_baseline"));
            Assert.Equal(1, await Said(new SoldeVik.TelroDor.Tools.SplitMultipartShapes.Multipart2SinglepartTool(), "out_features"));
            Assert.Equal(1, await Said(new SoldeVik.TelroDor.Tools.AttractFeatures.AttractFeaturesTool(), "out_feature_class", "in_baseline", true));
        }

        [Fact]
        public async System.Threading.Tasks.Task Workers_refuse_a_missing_input_or_output_and_skip_features_without_a_valid_shape()
        {
            // The fill holes worker without input features, or without an output name.
            var input = new FeatureClassSource(Polygons(Square(0, 0, 1, 1)));
            await Assert.ThrowsAsync<InvalidOperationException>(() => new AlignPolygonsOperation(new AlignmentParameters2 { Name = "out", WorkspacePath = "/tmp" }).ExecuteAsync(new Tracker()));
            await Assert.ThrowsAsync<InvalidOperationException>(() => new AlignPolygonsOperation(new AlignmentParameters2 { FeatureSource = input, WorkspacePath = "/tmp" }).ExecuteAsync(new Tracker()));

            // A feature with an empty shape and one with a ring of no area: nothing written, each reported.
            var output = Polygons();
            var table = new PolygonFeatureTable(new FeatureClassSource(Polygons(PolygonBuilderEx.CreatePolygon(Sr), Rings(Ring(0, 0, 1, 1), Ring(3, 0, 3, 1)))), false) { FeatureClass = output, OutputSpatialReference = Sr };
            table.Execute(new Tracker());
            Assert.Empty(Written(output));
            Assert.True(table.MetNullGeometry && table.MetInvalidGeometry);
        }
    }
}
