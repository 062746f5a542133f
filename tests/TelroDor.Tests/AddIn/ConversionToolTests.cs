using System;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The conversion tools' geometry builders as their row processors drive them: the host's geometries in, the algorithms
    // library's result back as the host's geometries in the output spatial reference. (Points to polylines / polygons and
    // Split multipart build with classes whose names 006 holds too, so a test can't name them.)
    public class ConversionToolTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static Polyline Line(params MapPoint[] points) => PolylineBuilderEx.CreatePolyline(points, Sr);

        [Fact]
        public void Polylines_to_polygons_closes_the_square_two_lines_draw()
        {
            using var clipper = new PolylineClipper(null);
            clipper.Configure(new ToleranceSettings { SpatialReference = Sr, Tolerance = 0.001 });

            Assert.True(clipper.ProcessPolylines(new[] { Line(P(0, 0), P(4, 0), P(4, 4)), Line(P(4, 4), P(0, 4), P(0, 0)) }));
            var polygon = Assert.Single(clipper.EnumeratePolygons());
            Assert.Equal(16, Math.Abs(polygon.Area), 6);
        }

        [Fact]
        public async System.Threading.Tasks.Task Polylines_to_polygons_finds_an_output_already_in_the_folder_chosen()
        {
            // The worker, finding the output there, says it deletes it first (the message is an absent resource; the run stops later,
            // where the output is made). It looked in a workspace named like the output's full path.
            string gdbPath = System.IO.Directory.CreateTempSubdirectory("lines").FullName;
            string folder = System.IO.Directory.CreateTempSubdirectory("output").FullName;
            try
            {
                var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
                gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition("lines", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Polyline, Sr)));
                var tool = new SoldeVik.TelroDor.Tools.PolylinesToPolygons.Polylines2PolygonsTool();
                await ((SourceItemList)tool.Parameters["in_features"]).AddFileAsync(System.IO.Path.Combine(gdbPath, "lines"));
                var output = (OutputFeatureClassParameter)tool.Parameters["out_feature_class"];
                await output.OpenAsync(System.IO.Path.Combine(folder, "polygons"));
                System.IO.File.Create(System.IO.Path.Combine(output.Workspace, output.DatasetName)).Dispose();
                var tracker = new OverlayToolTests.Tracker();

                await Record.ExceptionAsync(() => tool.Execute(tool.Parameters, tracker));

                Assert.Equal(1, tracker.Said);
            }
            finally
            {
                System.IO.Directory.Delete(gdbPath, true);
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
