using System;
using System.Linq;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The grid tools' computation on rasters held by the SDK stand-in.
    public class GridToolTests
    {
        internal sealed class Tracker : ICancelTracker
        {
            public bool IsCancellationRequested { get; set; }
            public string Message { get; set; }
            public int MaxRange { get; set; }
            public int Position { get; private set; }
            public void InitCancelTracker(long min, long max, long step) { }
            public void SetPosition(long position) => Position = (int)position;
            public void Step() => Position++;
            public void SetMessage(string message) => Message = message;
            public void ThrowIfCancellationRequested() { if (IsCancellationRequested) throw new OperationCanceledException(); }
        }

        // A 5 x 5 grid of zeros with a peak of 10 in the middle cell (row 0 on top).
        private static Raster Peak()
        {
            var raster = new Raster(5, 5, 1);
            var block = raster.CreatePixelBlock(5, 5);
            var values = (object[,])block.GetPixelData(0, false);
            for (int c = 0; c < 5; c++)
                for (int r = 0; r < 5; r++)
                    values[c, r] = c == 2 && r == 2 ? 10f : 0f;
            raster.Write(0, 0, block);
            return raster;
        }

        [Fact]
        public void Grid_to_contours_traces_a_closed_line_half_way_up_a_peak()
        {
            var contours = new ContourBuilder(Peak(), 0, 0, 5);
            contours.Build(new Tracker());

            Assert.Equal(10, contours.MaxValue);
            var (level, lines) = contours.Levels.Single(l => l.Item2.Count > 0);
            Assert.Equal(5, level);
            var ring = Assert.Single(lines);
            Assert.Equal(ring.First(), ring.Last());
            Assert.Equal(5, ring.Count);
            Assert.All(ring, p => Assert.Equal(0.5, Math.Abs(p.X - 2) + Math.Abs(p.Y - 2), 3));
        }

        [Fact]
        public void Grid_to_contours_refuses_an_interval_that_is_not_positive()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new ContourBuilder(Peak(), 0, 0, 0).Build(new Tracker()));
        }

        [Fact]
        public void Grid_to_contours_keeps_the_base_contour_and_interval_typed()
        {
            // Both are cleared when the input raster changes, not when they are typed (the parameters' names are absent resources: by position).
            var tool = new SoldeVik.TelroDor.Tools.GridToContours.GridToContoursTool();
            var baseContour = (SoldeVik.TelroDor.Tools.Parameters.DoubleValueParameter)tool.Parameters[4];
            var interval = (SoldeVik.TelroDor.Tools.Parameters.DoubleValueParameter)tool.Parameters[6];

            baseContour.Value = 5;
            interval.Value = 10;

            Assert.Equal((5d, 10d), (baseContour.Value, interval.Value));
        }

            [Fact]
        public void Grid_from_points_gives_a_cell_on_a_point_its_value()
        {
            using var idw = new PointMeasureBuilder(null);
            idw.AddRecord(new() { PointCount = 2, Power = 2, Width = 2, Height = 1, Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 2, 1) });

            Assert.True(idw.AddMeasuredPoints(new[] { (MapPointBuilderEx.CreateMapPoint(0.5, 0.5), 1d), (MapPointBuilderEx.CreateMapPoint(1.5, 0.5), 3d) }));
            var grid = idw.GetResult();
            Assert.Equal(new float[] { 1, 3 }, new[] { grid.Values[0, 0], grid.Values[0, 1] });
        }

        [Fact]
        public void Grid_from_contours_finds_the_contour_vertices_around_a_cell()
        {
            using var tin = new GeometryBridge(null);
            tin.AddExtent(EnvelopeBuilderEx.CreateEnvelope(0, 0, 4, 4));
            tin.AddGeometries(new Geometry[] { MapPointBuilderEx.CreateMapPoint(0, 0), MapPointBuilderEx.CreateMapPoint(4, 0), MapPointBuilderEx.CreateMapPoint(0, 4) });

            Assert.Equal(new long[] { 0, 1, 2 }, tin.Locate(1, 1).Select(v => v.Id).OrderBy(id => id));
        }
    
        [Fact]
        public async System.Threading.Tasks.Task Grid_from_points_offers_a_cell_size_from_its_inputs_extent()
        {
            string gdbPath = System.IO.Directory.CreateTempSubdirectory("idw").FullName;
            try
            {
                var gdb = new ArcGIS.Core.Data.Geodatabase(new ArcGIS.Core.Data.FileGeodatabaseConnectionPath(new Uri(gdbPath)));
                var points = new ArcGIS.Core.Data.FeatureClass(gdb, new ArcGIS.Core.Data.FeatureClassDefinition("points",
                    new[] { new ArcGIS.Core.Data.Field("OBJECTID", ArcGIS.Core.Data.FieldType.OID), new ArcGIS.Core.Data.Field("SHAPE", ArcGIS.Core.Data.FieldType.Geometry) },
                    GeometryType.Point, SpatialReferenceBuilder.CreateSpatialReference(3857)));
                gdb.Add(points);
                foreach (var (x, y) in new[] { (0d, 0d), (512d, 1024d) })
                {
                    var buffer = points.CreateRowBuffer();
                    buffer["SHAPE"] = MapPointBuilderEx.CreateMapPoint(x, y, points.GetDefinition().GetSpatialReference());
                    points.CreateRow(buffer);
                }
                var tool = new SoldeVik.TelroDor.Tools.GridFromPoints.GridFromPointsTool { MinGridSize = 256 };
                await ((SourceItemList)tool.Parameters["Input"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "points"));

                // The cell size's update handler, as a change of the input runs it: the extent's shorter side over the minimum grid size.
                await (System.Threading.Tasks.Task)tool.GetType().GetMethod("UpdateCellSizeParameter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tool, null);

                Assert.Equal(2d, ((SoldeVik.TelroDor.Tools.Parameters.DoubleValueParameter)tool.Parameters["CellSizeParameter"]).Value);
            }
            finally
            {
                System.IO.Directory.Delete(gdbPath, true);
            }
        }
}
}
