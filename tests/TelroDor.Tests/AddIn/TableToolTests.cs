using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ExportToFile;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The table, file and data tools: behind the licence check (their Items check it), each tool's worker as the
    // tool's Execute drives it, on features and rows made in the SDK stand-in, checking what it writes.
    [Collection("MapView.Active")]
    public class TableToolTests : IDisposable
    {
        private static readonly SpatialReference Sr = SpatialReferences.WGS84;
        private readonly string _root = Directory.CreateTempSubdirectory("t16").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private static Polygon Square(double x, double y) => PolygonBuilderEx.CreatePolygon(
            new[] { MapPointBuilderEx.CreateMapPoint(x, y, Sr), MapPointBuilderEx.CreateMapPoint(x, y + 1, Sr), MapPointBuilderEx.CreateMapPoint(x + 1, y + 1, Sr), MapPointBuilderEx.CreateMapPoint(x + 1, y, Sr) }, Sr);

        // Parcels (a file geodatabase feature class): one square, then a feature of two squares; fields OBJECTID, Shape, Name, Parts.
        private FeatureClass Parcels()
        {
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(Directory.CreateDirectory(Path.Combine(_root, "data.gdb")).FullName)));
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry), new Field("Name", FieldType.String, length: 20), new Field("Parts", FieldType.Integer) };
            var parcels = new FeatureClass(gdb, new FeatureClassDefinition("parcels", fields, GeometryType.Polygon, Sr));
            gdb.Add(parcels);
            foreach (var (name, shape) in new[] { ("one", Square(0, 0)), ("two, apart", PolygonBuilderEx.CreatePolygon(Square(2, 0).Parts.Concat(Square(4, 0).Parts), Sr)) })
            {
                var buffer = parcels.CreateRowBuffer();
                buffer["Shape"] = shape;
                buffer["Name"] = name;
                parcels.CreateRow(buffer);
            }
            return parcels;
        }

        [Fact]
        public async Task Export_coordinates_writes_a_row_per_vertex_with_its_x_y_and_the_fields()
        {
            string xlsx = Path.Combine(_root, "vertices.xlsx");
            var source = new LayerFieldSource(new FeatureClassSource(Parcels())) { FieldNames = new[] { "OBJECTID", "Name" } };

            await new CoordinateExporter2
            {
                Source = source, OutputPath = xlsx, SpatialReference = Sr, PointType = ExportPointCategory.ALL,
                SelectedXYZ = new Dictionary<CoordinateParameter, string> { [CoordinateParameter.X] = "X", [CoordinateParameter.Y] = "Y" },
            }.ExportAsync(new GridToolTests.Tracker());

            using var book = new ClosedXML.Excel.XLWorkbook(xlsx);
            var sheet = book.Worksheet("parcels");
            Assert.Equal(new[] { "X", "Y", "Name", "1", "0", "1", "one" }, new[] { sheet.Cell(1, 2), sheet.Cell(1, 3), sheet.Cell(1, 4), sheet.Cell(3, 1), sheet.Cell(3, 2), sheet.Cell(3, 3), sheet.Cell(3, 4) }.Select(c => c.GetString()));
        }

        [Fact]
        public async Task Export_coordinates_in_degrees_without_an_output_coordinate_system_writes_the_coordinates_as_they_are()
        {
            string xlsx = Path.Combine(_root, "vertices.xlsx");
            var source = new LayerFieldSource(new FeatureClassSource(Parcels())) { FieldNames = new[] { "OBJECTID", "Name" } };

            await new CoordinateExporter2
            {
                Source = source, OutputPath = xlsx, ConvertMode = XyConvertMode.DMS, PointType = ExportPointCategory.ALL,
                SelectedXYZ = new Dictionary<CoordinateParameter, string> { [CoordinateParameter.X] = "X", [CoordinateParameter.Y] = "Y" },
            }.ExportAsync(new GridToolTests.Tracker());

            using var book = new ClosedXML.Excel.XLWorkbook(xlsx);
            var sheet = book.Worksheet("parcels");
            Assert.Equal(new[] { "0", "1", "one" }, new[] { sheet.Cell(3, 2), sheet.Cell(3, 3), sheet.Cell(3, 4) }.Select(c => c.GetString()));
        }

        [Fact]
        public void Export_coordinates_to_a_text_file_or_a_workbook_writes_the_coordinates_in_the_invariant_culture()
        {
            // The text exporter's row step (its run stops on its progress text, an absent resource format), under a culture with decimal commas.
            using var culture = new CultureScope("nb-NO");
            var exporter = new CoordinateExporter { SelectedXYZ = new Dictionary<CoordinateParameter, string> { [CoordinateParameter.X] = "X", [CoordinateParameter.Y] = "Y" } };
            object coordinates = typeof(CoordinateExporter).GetMethod("FormatCoordinates", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(exporter, new object[] { MapPointBuilderEx.CreateMapPoint(1.5, -2.25, Sr), null, false });
            Assert.Equal(new[] { "1.5", "-2.25" }, (List<string>)coordinates);
            // The workbook exporter's row step too: its coordinate cells beside the field values, written invariantly.
            var workbook = new CoordinateExporter2 { SelectedXYZ = exporter.SelectedXYZ };
            coordinates = typeof(CoordinateExporter2).GetMethod("GetAttributeValuesString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(workbook, new object[] { MapPointBuilderEx.CreateMapPoint(1.5, -2.25, Sr), null, false });
            Assert.Equal(new[] { "1.5", "-2.25" }, (List<string>)coordinates);
        }

        // Export to file proposes its output in the project's home folder, named after the input, with the output's own extension
        // (a csv file) when the input's is one the output doesn't take, and under a name no file there has.
        [Fact]
        public async Task Export_to_file_of_a_shapefile_layer_proposes_a_text_file_not_already_in_the_home_folder()
        {
            var project = await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root, CreateNewProjectFolder = true });
            string taken = Path.Combine(Directory.CreateDirectory(project.HomeFolderPath).FullName, "roads" + Export2FileTool.ToolNameToGenerateDefaultPath + ".csv");
            File.WriteAllText(taken, "");
            var shapefiles = new FileSystemDatastore(new FileSystemConnectionPath(new Uri(Directory.CreateDirectory(Path.Combine(_root, "data")).FullName), FileSystemDatastoreType.Shapefile));
            var roadsFile = new FeatureClass(shapefiles, new FeatureClassDefinition("roads.shp", new[] { new Field("FID", FieldType.OID), new Field("Shape", FieldType.Geometry) }, GeometryType.Polyline, Sr));
            shapefiles.Add(roadsFile);
            var roads = new FeatureLayer(roadsFile) { Name = "roads.shp" };
            var map = new Map { SpatialReference = Sr };
            map.Layers.Add(roads);
            MapView.Active = new MapView(map);
            MapView.Active.SelectLayers(new[] { roads });
            var tool = new Export2FileTool();
            var input = (IDataSourceCollection2)tool.Parameters[Export2FileTool.ParameterNames.InputTable];
            var output = (IFileParameter)tool.Parameters[Export2FileTool.ParameterNames.OutputFile];
            XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = true;
            XtSingleton<BehaviorSettings>.Instance.GenerateDefaultOutputValue = true;
            try
            {
                // The tool window's input selector takes the layer selected in the contents; the output follows the input.
                await new SoldeVik.TelroDor.UI.ViewModels.DataSourceSelectorViewModelEx(input, MapContextProvider.Instance.ActiveContext).Initialize();
                for (int i = 0; i < 100 && string.IsNullOrEmpty(output.FullName); i++)
                    await Task.Delay(50);
            }
            finally
            {
                XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = false;
                XtSingleton<BehaviorSettings>.Instance.GenerateDefaultOutputValue = false;
            }

            Assert.NotNull(output.FullName);
            Assert.False(File.Exists(output.FullName));
        }

        [Fact]
        public void Table_to_coded_values_replaces_the_domain_with_each_code_once_and_its_first_description()
        {
            var table = new Table(null, new TableDefinition("classes", new[] { new Field("OBJECTID", FieldType.OID), new Field("Code", FieldType.Integer), new Field("Label", FieldType.String) }));
            foreach (var (code, label) in new[] { (2, ""), (5, "five"), (2, "two"), (5, "cinq") })
            {
                var buffer = table.CreateRowBuffer();
                (buffer["Code"], buffer["Label"]) = (code, label);
                table.CreateRow(buffer);
            }
            var domain = new CodedValueDomain2 { Name = "Classes", FieldType = DomainFieldType.Integer };
            domain.AddEntry(9, "old");
            var source = new TableSource(table);

            SoldeVik.TelroDor.Tools.Table2CodedValuesTool.UpdateCodedValueDomain(domain, source, source.GetField("Code"), source.GetField("Label"), false, DomainUpdateOption.Replace);

            Assert.Equal(new[] { (2, "two"), (5, "five") }, Enumerable.Range(0, domain.Count).Select(i => ((int)domain.GetValue(i), domain.GetName(i))));
        }

        [Fact]
        public void Table_to_range_values_sets_the_range_to_the_smallest_and_largest_value()
        {
            var table = new Table(null, new TableDefinition("depths", new[] { new Field("OBJECTID", FieldType.OID), new Field("Depth", FieldType.Integer) }));
            foreach (int depth in new[] { 3, 8, 1 })
            {
                var buffer = table.CreateRowBuffer();
                buffer["Depth"] = depth;
                table.CreateRow(buffer);
            }
            var domain = new RangeDomainImpl { Name = "Depths", FieldType = DomainFieldType.Integer };
            var source = new TableSource(table);

            SoldeVik.TelroDor.Tools.Table2RangeValuesTool.UpdateRangeDomain(domain, source, source.GetField("Depth"));

            Assert.Equal((1, 8), ((int)domain.MinValue, (int)domain.MaxValue));
        }

        [Fact]
        public void Split_layer_by_attributes_selects_each_output_by_its_values_of_the_split_fields()
        {
            // The host's Select tool writes each output; the worker hands it the where clause of the output's values.
            var source = new TableSource(new Table(null, new TableDefinition("owners", new[] { new Field("Name", FieldType.String), new Field("Class", FieldType.Integer), new Field("Note", FieldType.String) })));

            Assert.Equal("(Name = 'O''Hara') AND (Class = 3) AND (Note IS NULL)",
                SplitByAttributesBuilder.BuildWhereClause(new[] { source.GetField("Name"), source.GetField("Class"), source.GetField("Note") }, new object[] { "O'Hara", 3, null }));
        }

        [Fact]
        public async Task Split_layer_by_attributes_makes_a_layer_per_value_named_by_its_order_number_from_0()
        {
            // As the tool's validation names the outputs; "use the selection" with nothing selected reads every feature, as it counts them.
            var layer = new FeatureLayer(Parcels());
            var source = new FeatureLayerSource(layer);
            MapView.Active = new MapView(new Map { SpatialReference = Sr });
            MapView.Active.Map.Layers.Add(layer);

            await new SplitByAttributesBuilder(new SplitOptions
            {
                FeatureSource = source, UseSelection = true, OutputName = "parcels", OutputType = SplitByAttributesOutputType.FEATURE_LAYERS,
                FieldNames = new List<string> { "Name" }, DatasetNamePostfixType = DatasetNamePostfixType.ORDER_NUMBER,
            }).InitializeAsync(new GridToolTests.Tracker());

            var group = MapView.Active.Map.Layers.OfType<GroupLayer>().Single();
            Assert.Equal(new[] { "parcels_0", "parcels_1" }, group.Layers.Select(l => l.Name).Order());
            // Values are appended for a single split field only; no template, no prefix.
            Assert.Equal("3", new SplitByAttributesBuilder(new SplitOptions { OutputName = "", DatasetNamePostfixType = DatasetNamePostfixType.FIELD_VALUE })
                .BuildOutputName(new[] { source.GetField("Name"), source.GetField("Parts") }, new object[] { "one", 1 }, 3));
        }

        [Fact]
        public async Task Find_multipart_counts_the_parts_into_the_field_and_selects_the_multipart_feature()
        {
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root });
            var layer = new FeatureLayer(Parcels());
            MapView.Active = new MapView(new Map { SpatialReference = Sr });
            MapView.Active.Map.Layers.Add(layer);

            int found = await new LayerSelector { SourceLayer = new FeatureLayerSource(layer), FieldName = "Parts", ZoomToResult = true }.SelectAsync(new GridToolTests.Tracker());

            Assert.Equal(1, found);
            Assert.Equal(new long[] { 2 }, layer.GetSelection().GetObjectIDs());
            using var cursor = layer.GetFeatureClass().Search();
            Assert.Equal(new object[] { 1, 2 }, cursor.AsFeatures().Select(f => f["Parts"]).ToArray());
        }

        [Fact]
        public void Table_statistics_with_the_selection_used_count_the_selected_rows_only()
        {
            // FieldInformationWriter as FieldSchemaBuilder runs it (the builder's output table is made through DatasetCreator, whose progress text is an absent resource).
            var layer = new FeatureLayer(Parcels());
            var selection = layer.GetSelection();
            selection.Add(new long[] { 2 });
            layer.SetSelection(selection);
            var source = new FeatureLayerSource(layer);
            var output = new Table(null, new TableDefinition("stats", new[] { new Field("OBJECTID", FieldType.OID), new Field("COUNT", FieldType.Integer) }));

            new FieldInformationWriter(source, null, new List<FieldAccumulator> { ValueGetter.GetCount(source.FindField("Name"), 1, null) },
                new Dictionary<int, IList<Tuple<int, object>>>(), output, true).Write(new GridToolTests.Tracker());

            using var cursor = output.Search();
            Assert.Equal(new[] { 1 }, cursor.AsEnumerable().Select(r => Convert.ToInt32(r["COUNT"])).ToArray());
        }

        [Fact]
        public void The_non_empty_counter_counts_the_rows_that_hold_a_value()
        {
            var parcels = Parcels();
            var counter = new NonEmptyCounter(parcels.GetDefinition().FindField("Name"), 1);
            using var cursor = parcels.Search();
            foreach (var row in cursor.AsEnumerable())
                counter.Accumulate(row);
            Assert.Equal(2, counter.Value);
        }

        [Fact]
        public void Find_duplicates_keeps_one_feature_of_each_shape_within_the_xy_tolerance()
        {
            var (input, output) = FindDuplicatesClasses("d.gdb", ("a", 0, 0, null), ("b", 0.0004, 0, null), ("c", 5, 0, null));
            RunFindDuplicates(new SoldeVik.TelroDor.Tools.FindDuplicates.CreateFeatureClassParameters
            {
                InputRowSource = new FeatureClassSource(input), SelectedFieldsNames = new[] { "Shape" },
                RemoveDuplicates = true, XYTolerance = 0.001, XYToleranceUnits = SoldeVik.TelroDor.Units.Meters
            }, output);

            using var cursor = output.Search();
            Assert.Equal(new object[] { "a", "c" }, cursor.AsFeatures().Select(f => f["Name"]).ToArray());
        }

        [Fact]
        public void Find_duplicates_numbers_the_groups_of_rows_whose_fields_match_and_whose_vertices_lie_within_the_xy_tolerance()
        {
            // Vertices closer than the tolerance were rounded to tolerance-sized cells and could land in different ones (a, b).
            var (input, output) = FindDuplicatesClasses("g.gdb", ("a", 7.2494, 3, "well"), ("b", 7.2497, 3, "well"), ("c", 9, 3, "well"), ("d", 9.0004, 3.0002, "well"), ("e", 9, 3, "pump"));
            RunFindDuplicates(new SoldeVik.TelroDor.Tools.FindDuplicates.CreateFeatureClassParameters
            {
                InputRowSource = new FeatureClassSource(input), SelectedFieldsNames = new[] { "Shape", "KIND" },
                AddIndex = true, IndexFieldName = "DUP", XYTolerance = 0.001, XYToleranceUnits = SoldeVik.TelroDor.Units.Meters
            }, output);

            using var cursor = output.Search();
            Assert.Equal(new[] { "a:1", "b:1", "c:2", "d:2", "e:3" }, cursor.AsFeatures().Select(f => $"{f["Name"]}:{f["DUP"]}").ToArray());
        }

        // Find duplicates' input points (Name, KIND) and its empty output, in a geodatabase of that name.
        private (FeatureClass input, FeatureClass output) FindDuplicatesClasses(string gdbName, params (string name, double x, double y, string kind)[] rows)
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(Directory.CreateDirectory(Path.Combine(_root, gdbName)).FullName)));
            FeatureClass Class(string name) => new FeatureClass(gdb, new FeatureClassDefinition(name, new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry), new Field("Name", FieldType.String, length: 20), new Field("KIND", FieldType.String, length: 20), new Field("DUP", FieldType.Integer) }, GeometryType.Point, sr));
            var input = Class("wells");
            foreach (var (name, x, y, kind) in rows)
            {
                var buffer = input.CreateRowBuffer();
                (buffer["Shape"], buffer["Name"], buffer["KIND"]) = (MapPointBuilderEx.CreateMapPoint(x, y, sr), name, kind);
                input.CreateRow(buffer);
            }
            return (input, Class("output"));
        }

        // CreateFeatureClassTask.Run's steps (its output is made through DatasetCreator, whose progress text is an absent resource).
        private static void RunFindDuplicates(SoldeVik.TelroDor.Tools.FindDuplicates.CreateFeatureClassParameters parameters, FeatureClass output)
        {
            var task = new SoldeVik.TelroDor.Tools.FindDuplicates.CreateFeatureClassTask(GeometryType.Point, parameters);
            object Call(string name, params object[] args) => task.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static).Invoke(task, args);
            Call("WriteRows", output, Call("Group", Call("Sort", Call("ReadRows", new GridToolTests.Tracker()))), new GridToolTests.Tracker());
        }

        [Fact]
        public async Task Find_multipart_and_Export_coordinates_refuse_to_run_without_an_input()
        {
            await Assert.ThrowsAsync<InvalidOperationException>(() => new LayerSelector().SelectAsync(new GridToolTests.Tracker()));
            await Assert.ThrowsAsync<ArgumentException>(() => new CoordinateExporter2 { OutputPath = Path.Combine(_root, "x.xlsx") }.ExportAsync(new GridToolTests.Tracker()));
        }
    }
}
