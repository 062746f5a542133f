using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Create fishnet: the generator the tool runs writes one cell per row and column over the extent into the output feature class.
    public class FishnetTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("fishnet").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        // Runs the generator over the extent (0, 0)–(width, height) with square cells of the given side, into a feature class of a
        // new project's geodatabase, and hands back that feature class.
        private async Task<FeatureClass> RectangularFishnet(double width, double height, int rows, int columns, double side, SoldeVik.TelroDor.Units units)
        {
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root });
            string gdbPath = Directory.CreateDirectory(Path.Combine(_root, "f.gdb")).FullName;
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            var cells = new FeatureClass(gdb, new FeatureClassDefinition("net",
                new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, ArcGIS.Core.Geometry.GeometryType.Polygon, sr));
            gdb.Add(cells);
            var fishnet = new FishnetGenerator
            {
                OutputWorkspace = gdbPath, OutputName = "net", GeometryType = esriGeometryType.esriGeometryPolygon, CellType = CellType.Rectangular,
                Settings = EnvelopeJsonSerializer.FromEnvelope(EnvelopeBuilderEx.CreateEnvelope(0, 0, width, height, sr))
            };
            fishnet.RectParameters.RowCount = rows;
            fishnet.RectParameters.ColumnCount = columns;
            (fishnet.RectParameters.Width, fishnet.RectParameters.WidthUnits) = (side, units);
            (fishnet.RectParameters.Height, fishnet.RectParameters.HeightUnits) = (side, units);

            await fishnet.GenerateAsync(new GridToolTests.Tracker());
            return cells;
        }

        [Fact]
        public async Task A_rectangular_fishnet_has_a_cell_per_row_and_column_covering_the_extent()
        {
            FeatureClass cells = await RectangularFishnet(30, 20, 2, 3, 10, SoldeVik.TelroDor.Units.Meters);

            using RowCursor cursor = cells.Search(null, false);
            var extents = Enumerable.Range(0, 6).Select(_ => { Assert.True(cursor.MoveNext()); return ((Feature)cursor.Current).GetShape().Extent; }).ToList();
            Assert.False(cursor.MoveNext());
            Assert.All(extents, e => Assert.Equal((10d, 10d), (Math.Round(e.Width, 6), Math.Round(e.Height, 6))));
            Assert.Equal((0d, 0d, 30d, 20d), (Math.Round(extents.Min(e => e.XMin), 6), Math.Round(extents.Min(e => e.YMin), 6), Math.Round(extents.Max(e => e.XMax), 6), Math.Round(extents.Max(e => e.YMax), 6)));
        }

        [Fact]
        public async Task A_cell_one_mile_wide_is_an_international_mile_wide()
        {
            // A mile is 1609.344 m, not the US survey mile's 1609.3472 m.
            FeatureClass cells = await RectangularFishnet(2000, 2000, 1, 1, 1, SoldeVik.TelroDor.Units.Miles);

            using RowCursor cursor = cells.Search(null, false);
            Assert.True(cursor.MoveNext());
            var extent = ((Feature)cursor.Current).GetShape().Extent;
            Assert.Equal((1609.344, 1609.344), (Math.Round(extent.Width, 6), Math.Round(extent.Height, 6)));
        }

        [Fact]
        public async Task The_tool_starts_its_cells_at_the_corner_it_is_set_to()
        {
            // One 10 m cell in a 30 m square: at the lower-left corner when the tool's origin is FromBottomLeft.
            await Project.CreateAsync(new CreateProjectSettings { Name = "p", LocationPath = _root });
            string gdbPath = Directory.CreateDirectory(Path.Combine(_root, "o.gdb")).FullName;
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            var cells = new FeatureClass(gdb, new FeatureClassDefinition("net",
                new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, ArcGIS.Core.Geometry.GeometryType.Polygon, sr));
            gdb.Add(cells);
            var tool = new SoldeVik.TelroDor.Tools.CreateFishnet.CreateFishnetTool { CellsGenerationOrigin = SoldeVik.TelroDor.Enums.FishnetDirection.FromBottomLeft };
            var p = tool.Parameters;
            await ((SoldeVik.TelroDor.Internal.OutputFeatureClassParameter)p["OutputFeatureClass"]).OpenAsync(Path.Combine(gdbPath, "net"));
            ((SoldeVik.TelroDor.Internal.EnvelopeParameter)p["Extent"]).Extent = EnvelopeJsonSerializer.FromEnvelope(EnvelopeBuilderEx.CreateEnvelope(0, 0, 30, 30, sr));
            foreach (string side in new[] { "xtRows", "xtColumns" })
            {
                ((SoldeVik.TelroDor.Tools.Parameters.IntValueParameter)p[side]).Value = 1;
                var size = (SoldeVik.TelroDor.Internal.LinearUnitParameter)p[side + "Width"];
                (size.Value, size.SelectedUnits) = (10, SoldeVik.TelroDor.Units.Meters);
            }

            await (Task)tool.GetType().GetMethod("RunToolAsync", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tool, new object[] { p, null, new GridToolTests.Tracker() });

            using RowCursor cursor = cells.Search(null, false);
            Assert.True(cursor.MoveNext());
            var extent = ((Feature)cursor.Current).GetShape().Extent;
            Assert.Equal((0d, 0d, 10d, 10d), (Math.Round(extent.XMin, 6), Math.Round(extent.YMin, 6), Math.Round(extent.XMax, 6), Math.Round(extent.YMax, 6)));
        }
    }
}
